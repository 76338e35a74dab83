/*
 * Stand-in for the game-services sign-in (GPGS), not rebuilt: LogIn signs nobody in and says so.
 */
public class GPGS : UnityEngine.MonoBehaviour
{
    public void LogIn() => UnityEngine.Debug.Log("[GPGS] sign-in is not available here: nobody is signed in");
}
