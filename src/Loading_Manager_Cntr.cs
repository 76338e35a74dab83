/*
 * Picks a random localized tip and a random portrait for the loading canvas, then loads the scene
 * whose name is stored in obscured prefs. Awake caches the canvas and the language manager, which
 * Start needs before it fills the tip list, shows both choices and starts the scene-load
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading_Manager_Cntr : MonoBehaviour
{
    GameObject CanvasMain;
    GameObject Lang_Manager;

    Lang_Manager_Cntr LC;

    /// <summary>
    /// The length of 27 sets the keys read in Start, LOADING_TIP_0 through LOADING_TIP_26.
    /// </summary>
    string[] TipList = new string[27];

    private void Awake()
    {
        CanvasMain = GameObject.Find("CanvasMain");
        Lang_Manager = GameObject.Find("Lang_Manager");

        LC = Lang_Manager.GetComponent<Lang_Manager_Cntr>();
    }

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < TipList.Length; i++)
        {
            TipList[i] = LC.GetText("LOADING_TIP_" + i);
        }
        
        GetTip();
        GetLodingImage();
        StartCoroutine("IE_SceneLoad");
    }


    IEnumerator IE_SceneLoad()
    {
        // A zero-second wait still defers the load past the current frame, after Start has set the
        // tip and portrait.
        yield return new WaitForSeconds(0.0f);
        SceneManager.LoadScene(ObscuredPrefs.GetString("TargetScene"));
    }

    public void GetTip()
    {
        // The integer upper bound is exclusive, so the index falls in 0 to 26.
        CanvasMain.transform.Find("Txt_Tip").GetComponent<Text>().text = TipList[Random.Range(0, TipList.Length)];
    }

    public void GetLodingImage()
    {


        Transform princessTransform = CanvasMain.transform.Find("Princess");

        if (princessTransform == null) return;

        GameObject C_Princess = princessTransform.gameObject;

        if (C_Princess == null) return;

        C_Princess.SetActive(true);

        List<string> TempArr = new List<string>();

        TempArr.Add("A");
        TempArr.Add("B");
        TempArr.Add("C");
        TempArr.Add("D");
        TempArr.Add("E");
        TempArr.Add("F");
        TempArr.Add("G");
        TempArr.Add("H");
        TempArr.Add("I");
        TempArr.Add("J");
        TempArr.Add("K");
        TempArr.Add("L");

        // For example, index 3 gives "Princess_D", whose sprite loads from
        // "Sprite/Princess/Portrait/Princess_D_Idle".
        string strSelectImg = "Princess_" + TempArr[Random.Range(0, TempArr.Count)];//매번 한장씩 랜덤으로


        Transform imageTransform = C_Princess.transform.Find(strSelectImg);

        // With no child of that name, the container stays active but no portrait image is enabled.
        if (imageTransform == null) return;

        GameObject C_Image = imageTransform.gameObject;

        if (C_Image == null) return;

        C_Image.SetActive(true);
        C_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/Princess/Portrait/" + strSelectImg + "_Idle");
      

    }



}
