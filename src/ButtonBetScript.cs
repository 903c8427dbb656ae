/*
 * Drives one bet button, showing its bet and odds and moving credit from the GameScript into the
 * bet. Press and release goes through ButtonBetTouchDown and ButtonBetTouchUp, which only respond
 * while the game is relaxing or betting. A press followed by a release adds one step. Holding the
 * button for 0.5 s or longer makes Update add a step every frame until it is released. Update also
 * runs a blink that hides and shows the bet text, started by UpdateSelectedStatus.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBetScript : MonoBehaviour
{
    public long oddValue;
    public long betValue;
    public string imageName;
    public Text txtBet;
    public Text txtOdd;
    public bool isSelected;

    public AudioClip animalSound;
    public AudioClip betSound;
    private AudioSource audioSource;

    /// <summary>
    /// Number of blink toggles still to run; odd values show the bet text and even values hide it.
    /// </summary>
    private int onoffCount;
    public float timeRunning;

    /// <summary>
    /// Checked before each step is added, so the bet can pass 100000 by less than one step.
    /// </summary>
    private int maxValue = 100000;

    public TagOfButton myTag;
    public enum TagOfButton
    {
        Button_Green_Rabbit, Button_Green_Monkey, Button_Green_Bear, Button_Green_Elephant, Button_Green_Lion,
        Button_Red_Lion, Button_Red_Elephant, Button_Red_Bear, Button_Red_Monkey, Button_Red_Rabbit,
        Button_Dragon, Button_Green, Button_Red
    }
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (onoffCount > 0)
        {
            // Toggles every 0.09 s, so AnimationOnOff(1000) blinks for about 90 s; the first tick,
            // with count 1000 (even), hides the text.
            if (Time.time - timeRunning >= 0.09f)
            {
                timeRunning = Time.time;
                if (onoffCount % 2 == 1)
                {
                    TurnOn(true);
                }
                else
                {
                    TurnOn(false);
                }

                onoffCount--;
            }
        }

        // After a release this skips the hold-repeat code, while the blink above still runs.
        if (isTouchUp == true)
        {
            return;
        }

        if (isTouchDown == true)
        {
            // A hold shorter than 0.5 s adds nothing here; after that, one step is added on every
            // frame.
            if (Time.time - timeHold < 0.5f)
            {
                return;
            }

            UpdateValue();
        }
    }

    public void AnimationOnOff(int _oCount)
    {
        TurnOn(true);
        onoffCount = _oCount;
        timeRunning = Time.time;

    }

    public void StopAnimation()
    {
        TurnOn(true);
        onoffCount = 0;
    }

    public void TurnOn(bool _isTurnOn)
    {
        if (_isTurnOn == false)
        {
            txtBet.text = "";
        }
        else
        {
            // StopAnimation calls this with true, so the text is left visible when blinking stops.
            txtBet.text = "" + betValue;
        }
    }

    public void UpdateOddValue(long _odd)
    {
        oddValue = _odd;
        txtOdd.text = "x " + oddValue;
    }

    public void UpdateBetValue(long _bet)
    {
        betValue = _bet;
        txtBet.text = "" + betValue;
    }

    public void UpdateSelectedStatus(bool _selected)
    {
        isSelected = _selected;
        if (isSelected == true)
        {
            AnimationOnOff(1000);
        }
        else
        {
            StopAnimation();
        }
    }

    void UpdateValue()
    {
        // The step is the game's minBet; it moves from creditPoint into this bet only while the
        // bet is under the cap and the credit covers a full step.
        long step = FindObjectOfType<GameScript>().minBet;
        if (betValue < maxValue && FindObjectOfType<GameScript>().creditPoint >= step)
        {
            betValue += step;
            FindObjectOfType<GameScript>().creditPoint -= step;
            FindObjectOfType<GameScript>().UpdateValue();
            txtBet.text = "" + betValue;
        }

        // The bet sound plays even when the step was refused.
        audioSource.Stop();
        audioSource.PlayOneShot(betSound);
    }

    public void ResetValue()
    {
        betValue = 0;
        txtBet.text = "" + betValue;
    }

    bool isTouchDown, isTouchUp;
    float timeHold;
    public void ButtonBetTouchUp()
    {
        if (FindObjectOfType<GameScript>().gameStatus == GameScript.GameStatus.GameStatus_Relax || FindObjectOfType<GameScript>().gameStatus == GameScript.GameStatus.GameStatus_Betting)
        {
            isTouchUp = true;
            // isTouchDown is true only after a press that passed the status check, so a release
            // without such a press adds nothing.
            if (isTouchDown == true)
            {
                UpdateValue();
            }

            isTouchDown = false;
        }
    }

    public void ButtonBetTouchDown()
    {
        if (FindObjectOfType<GameScript>().gameStatus == GameScript.GameStatus.GameStatus_Relax || FindObjectOfType<GameScript>().gameStatus == GameScript.GameStatus.GameStatus_Betting)
        {
            timeHold = Time.time;
            isTouchUp = false;
            isTouchDown = true;
            FindObjectOfType<GameScript>().UpdateValue();
        }
    }
}
