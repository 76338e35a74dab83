/*
 * Shows the story of a day and place in the chat box (CanvasMain/Chat), its text read from the
 * language table under STORY_<PLACE>_<day>; the box stays hidden where there is no story.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chat_Manager_Cntr : MonoBehaviour
{
    private GameObject Chat = null;
    private Lang_Manager_Cntr LC = null;

    private void Awake()
    {
        Chat = GameObject.Find("CanvasMain").transform.Find("Chat").gameObject;
        LC = GameObject.Find("Lang_Manager").GetComponent<Lang_Manager_Cntr>();
    }

    public void Story(string Day, string Place)
    {
        string StoryText = LC.GetText("STORY_" + Place.ToUpper() + "_" + Day);
        Chat.transform.Find("Txt_Chat").GetComponent<Text>().text = StoryText;
        Chat.SetActive(StoryText != string.Empty);
    }
}
