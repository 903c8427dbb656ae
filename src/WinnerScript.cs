/*
 * Shows the win banner and a rolling result history. ShowWinnerBySender fills the banner from a
 * bet button's ButtonBetScript, and while the banner is shown Update flips both animal images
 * between frames 1 and 2 every 0.2 s. ShowResultView prepends the new result to a comma-separated
 * history kept in PlayerPrefs and keeps the newest 20 entries for the twenty result images. While
 * the result view is shown, Update moves imgResult around a small circle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WinnerScript : MonoBehaviour {
    
    private static string Result_Key = "ResultKey";

    //Player sound
    private AudioSource audioSource;
    
    public Image imgColor1;
    public Image imgColor2;
    public Image imgAnimal1;
    public Image imgAnimal2;
    public Text txtOdd1;
    public Text txtOdd2;
    public Image imgResult;

    private int imStatus = 1;
    private float timeChangeImage;
    private bool isShow;

    string imgName = "";
    List<Image> arrayImgResults = new List<Image>();

    //Change effects for win view
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Hides the banner at start. The result images are added in order imgR1 to imgR20, so
        // index 0 holds the newest result.
        ShowWinnerView(false);
        arrayImgResults.Add(imgR1);
        arrayImgResults.Add(imgR2);
        arrayImgResults.Add(imgR3);
        arrayImgResults.Add(imgR4);
        arrayImgResults.Add(imgR5);
        arrayImgResults.Add(imgR6);
        arrayImgResults.Add(imgR7);
        arrayImgResults.Add(imgR8);
        arrayImgResults.Add(imgR9);
        arrayImgResults.Add(imgR10);
        arrayImgResults.Add(imgR11);
        arrayImgResults.Add(imgR12);
        arrayImgResults.Add(imgR13);
        arrayImgResults.Add(imgR14);
        arrayImgResults.Add(imgR15);
        arrayImgResults.Add(imgR16);
        arrayImgResults.Add(imgR17);
        arrayImgResults.Add(imgR18);
        arrayImgResults.Add(imgR19);
        arrayImgResults.Add(imgR20);
    }

    void Update()
    {
        if (isShow == true)
        {
            timeChangeImage += Time.deltaTime;
            if (timeChangeImage >= 0.2f)
            {
                timeChangeImage = 0;
                // Toggles the frame suffix between 1 and 2, so the image paths end in 1 and 2
                // alternately.
                imStatus = 3 - imStatus;
                AnimalScript.ChangeImage(imgAnimal1, "Images/" + imgName + imStatus);
                AnimalScript.ChangeImage(imgAnimal2, "Images/" + imgName + imStatus);
            }
        }
        
        if(isShowResult == true)
        {
            RunAroundEffect(true);
        }
    }


    public void ShowWinnerBySender(Button btnSender)
    {
        ShowWinnerView(true);
        
        // Tags up to 4 get the green background and 5 to 9 the red one. Higher tags are dragons
        // with no colour background, named by their odds, where 24 gives redDragon.
        if((int)btnSender.GetComponent<ButtonBetScript>().myTag <= 4)
        {
            imgColor1.enabled = imgColor2.enabled = true;
            AnimalScript.ChangeImage(imgColor1, "Images/bgrGreenWin");
            AnimalScript.ChangeImage(imgColor2, "Images/bgrGreenWin");

            imgName = btnSender.GetComponent<ButtonBetScript>().imageName;

        }
        else if ((int)btnSender.GetComponent<ButtonBetScript>().myTag <= 9)
        {
            imgColor1.enabled = imgColor2.enabled = true;
            AnimalScript.ChangeImage(imgColor1, "Images/bgrRedWin");
            AnimalScript.ChangeImage(imgColor2, "Images/bgrRedWin");

            imgName = btnSender.GetComponent<ButtonBetScript>().imageName;
            
        }
        else
        {
            // Turns the backgrounds off again after ShowWinnerView enabled them.
            imgColor1.enabled = imgColor2.enabled = false;
            if(btnSender.GetComponent<ButtonBetScript>().oddValue == 24)
                imgName = "redDragon";
            else
                imgName = "goldDragon";

        }
        
        txtOdd1.text = txtOdd2.text = "x " + btnSender.GetComponent<ButtonBetScript>().oddValue;

        audioSource.PlayOneShot(btnSender.GetComponent<ButtonBetScript>().animalSound);
    }

    // Display the win result
    public void ShowWinnerView(bool _show)
    {
        isShow = _show;
        imgColor1.enabled = imgColor2.enabled = isShow;
        imgAnimal1.enabled = imgAnimal2.enabled = isShow;
        txtOdd1.enabled = txtOdd2.enabled = isShow;
    }

    /// <summary>
    /// Angle in degrees of imgResult on its circle. Hiding does not reset it, so the next showing
    /// resumes from there.
    /// </summary>
    float animWheel;
    public void ShowResultView(bool _show, string _newString)
    {
        isShowResult = _show;
        Vector3 _v = imgResult.transform.localScale;
        if (_show == true)
        {
            _v.x = 1;
            // Saved history, or a default list of 20 entries on first run.
            string _KeyString = PlayerPrefs.GetString(Result_Key, "greenRabbit,greenMonkey,redBear,greenElephant,greenLion,redDragon,greenRabbit,redMonkey,redBear,greenElephant,redLion,goldDragon,redRabbit,greenMonkey,redBear,greenElephant,greenLion,redDragon,greenRabbit,redMonkey");
            // The new result is joined without a separator, so it must end with its own comma to
            // become a separate entry; for example, "redLion," puts redLion first.
            _KeyString = _newString + _KeyString;
            string[] arrayString = _KeyString.Split(new string[]{","}, System.StringSplitOptions.None);
            _KeyString = arrayString[0];
            
            AnimalScript.ChangeImage(arrayImgResults[0], "Images/" + arrayString[0] + "H");
            // Rebuilds the history from the first arrayImgResults.Count entries, dropping the
            // oldest, and shows each entry with its "H" image. The split therefore needs at least
            // 20 entries.
            for(int i = 1; i < arrayImgResults.Count; i ++)
            {
                _KeyString += "," + arrayString[i];
                AnimalScript.ChangeImage(arrayImgResults[i], "Images/" + arrayString[i] + "H");
            }
            // Saving the trimmed list keeps the stored history at 20 entries.
            PlayerPrefs.SetString(Result_Key, _KeyString);
        }
        else
        {
            // A zero x scale hides the result view, and the circle motion is recentred.
            _v.x = 0;
            RunAroundEffect(false);
        }
        imgResult.transform.localScale = _v;
    }

    bool isShowResult = false;

    public Image imgR1;
    public Image imgR2;
    public Image imgR3;
    public Image imgR4;
    public Image imgR5;
    public Image imgR6;
    public Image imgR7;
    public Image imgR8;
    public Image imgR9;
    public Image imgR10;
    public Image imgR11;
    public Image imgR12;
    public Image imgR13;
    public Image imgR14;
    public Image imgR15;
    public Image imgR16;
    public Image imgR17;
    public Image imgR18;
    public Image imgR19;
    public Image imgR20;

    void RunAroundEffect(bool _iRun)
    {
        Vector3 _v3 = imgResult.transform.localPosition;
        if (_iRun == false)
        {
            _v3.x = _v3.y = 0;
        }
        else
        {
            // Moves at 30 degrees per second. The factor 3.14 / 180 converts degrees to radians.
            animWheel += (Time.deltaTime * 30f);
            if (animWheel > 360)
                animWheel -= 360;
            // Radius 0.5, starting at the top: 0 degrees gives (0, 0.5) and 90 gives (-0.5, 0), so
            // it circles anticlockwise.
            _v3.x = -0.5f * Mathf.Sin(animWheel * 3.14f / 180);
            _v3.y = +0.5f * Mathf.Cos(animWheel * 3.14f / 180);
        }
        imgResult.transform.localPosition = _v3;
    }
}
