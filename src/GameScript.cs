/*
 * Runs a round-based animal slot game on a wheel of 28 image slots: the player stakes on 13 bet
 * buttons, ButtonStartTouch takes the stake, picks the target slot and starts the wheel, and
 * Update polls WheelScript every frame until it stops. The gameStatus field gates the buttons and
 * decides which Update branch runs, and timed coroutines move it forward (Start, then Normal_Run
 * or Special_Run, then Finish_Long after a special run, then Finish, then Relax). A dragon result
 * plays a special run that always ends in a second bonus spin before payout. ChangeToRelax banks
 * winnings, persists credit in PlayerPrefs and rotates the odds row shared by UpdateOddValue and
 * GetNextTagWithMax.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameScript : NapAdsScript
{
    /// <summary>
    /// Five rows of ten payout odds; UpdateOddValue copies row randomOdd into the first ten bet
    /// buttons, entry i going to arrayButton[i], e.g. row 2 gives the green rabbit button 6 and the
    /// green bear button 10.
    /// </summary>
    public static int[] ArrayOfBet = {6, 9, 12, 12, 18, 18, 12, 12, 9, 6,
                            6, 8, 12, 16, 16, 16, 16, 12, 8, 6,
                            6, 9, 10, 15, 18, 18, 15, 10, 9, 6,
                            6, 10, 12, 12, 15, 15, 12, 12, 10, 6,
                            5, 9, 15, 15, 18, 18, 15, 15, 9, 5};

    /// <summary>
    /// Five rows of nine ascending thresholds read by GetNextTagWithMax; row randomOdd splits draws
    /// below 720 into ten bands, one per animal kind, so a band's width sets how often that animal
    /// wins.
    /// </summary>
    public static int[] ArrayRandom = {120, 200, 260, 320, 360, 400, 460, 520, 600,
                            120, 210, 270, 315, 360, 405, 450, 510, 600,
                            120, 200, 272, 320, 360, 400, 448, 520, 600,
                            120, 192, 252, 312, 360, 408, 468, 528, 600,
                            144, 224, 272, 320, 360, 400, 448, 496, 576};

    /// <summary>
    /// Package id appended to both store addresses in ButtonRateTouch.
    /// </summary>
    private static string appPackageName = "com.example.animalslot";
    /// <summary>
    /// PlayerPrefs key holding the credit balance as a decimal string, written after each stake,
    /// payout and refill.
    /// </summary>
    private static String CreditKey=  "CreditKey";

    /// <summary>
    /// Reference view width; ShowGUI derives the matching view height from the screen aspect ratio
    /// and positions the canvases in these units.
    /// </summary>
    float width = 18.0f;
    /// <summary>
    /// Background tracks; FinishAGame moves to the next one each time a round settles.
    /// </summary>
    private List<AudioClip> arrayBgrSound = new List<AudioClip>();

    public Canvas canvas_Bet, canvas_GUI, canvas_Bgr;

    public Image wheelImage, bgrYellow, bgrCyan, imgWinner;
    public Image imgGold;
    /// <summary>
    /// Frame counter 0..3 for the flashing gold image, advanced by Update every 0.1 s while imgGold
    /// is enabled.
    /// </summary>
    private int goldIndex = 0;
    private float timeChangeGold = 0.0f;
    /// <summary>
    /// The 28 wheel slots, indexed directly by WheelScript.GetIndexOfWheel() and by the tags
    /// GetNextTagWithMax returns.
    /// </summary>
    private List<Image> arrayAnimal = new List<Image>();
    /// <summary>
    /// Row 0..4 selecting both the odds in ArrayOfBet and the thresholds in ArrayRandom; drawn at
    /// random in ShowGUI, then advanced cyclically after every round.
    /// </summary>
    private int randomOdd;
    private float height;
    private AudioSource audioSource;
    public AudioClip start_Sound, normalRun_Sound, specialRun_Sound;
    public AudioClip music_1, music_2, music_3, music_4, music_5, music_6, music_7, music_8;
    private int indexOfMusic = 0;
    /// <summary>
    /// Comma-separated names of the slots the wheel stopped on this round, newest first; shown by
    /// the result view and emptied in ShowGUI and ChangeToRelax.
    /// </summary>
    private string strWinner = "";

    /// <summary>
    /// Round lifecycle; the start, min-bet and rate buttons act only in Relax or Betting, and
    /// Update watches the wheel only in the three run states.
    /// </summary>
    public enum GameStatus
    {
        GameStatus_Relax = 0,
        GameStatus_Betting,
        GameStatus_Start,
        GameStatus_Normal_Run,
        GameStatus_Special_Run,
        GameStatus_Finish_Long,
        GameStatus_Finish
    }

    public Image img_Gold_Dragon_1, img_Red_Dragon_1, img_Red_Rabbit_1, img_Red_Monkey_1, img_Red_Bear_1, img_Red_Elephant_1, img_Red_Lion_1;
    public Image img_Gold_Dragon_2, img_Green_Rabbit_1, img_Green_Monkey_1, img_Green_Bear_1, img_Green_Elephant_1, img_Green_Lion_1, img_Red_Dragon_2;
    public Image img_Gold_Dragon_3, img_Red_Dragon_3, img_Red_Rabbit_2, img_Red_Monkey_2, img_Red_Bear_2, img_Red_Elephant_2, img_Red_Lion_2;
    public Image img_Gold_Dragon_4, img_Green_Rabbit_2, img_Green_Monkey_2, img_Green_Bear_2, img_Green_Elephant_2, img_Green_Lion_2, img_Red_Dragon_4;

    public Button btnGreenRabbit, btnGreenMonkey, btnGreenBear, btnGreenElephant, btnGreenLion;
    public Button btnredLion, btnredElephant, btnredBear, btnredMonkey, btnredRabbit;
    public Button btnDragon, btnGreen, btnRed;

    /// <summary>
    /// Bet buttons in the order Start builds: 0-4 green animals, 5-9 red animals, 10 dragon, 11
    /// green team, 12 red team; GetResultOfGame returns an index into this list.
    /// </summary>
    private List<Button> arrayButton = new List<Button>();
    /// <summary>
    /// currentTag is the slot the wheel starts from or is passing, nextTag the slot it is sent to;
    /// each new spin begins by copying nextTag into currentTag.
    /// </summary>
    private int currentTag, nextTag;

    /// <summary>
    /// Balance persisted under CreditKey; ButtonStartTouch takes stakes from it and ChangeToRelax
    /// adds winBet back.
    /// </summary>
    public long creditPoint = 0;
    /// <summary>
    /// Stake step cycled 1, 10, 100, 1000 by ButtonMinBetTouch and shown in txtMinBet.
    /// </summary>
    public long minBet = 1;
    public Text txtMinBet;
    /// <summary>
    /// Payout accumulated in FinishAGame and held until ChangeToRelax adds it to credit and resets
    /// it to 0.
    /// </summary>
    public long winBet = 0;
    public Text txtCredit, txtWin;
    /// <summary>
    /// Rounds since the last interstitial; ChangeToRelax shows one on every fifth round that leaves
    /// credit above zero.
    /// </summary>
    private int adsCount = 0;
    public Button btnPlay;
    public Button btnInsert;

    public GameStatus gameStatus;

    // Use this for initialization
    void Start()
    {
        // Order matters: slot i must be the image the wheel is on when it reports index i, and
        // GetResultOfGame's case labels assume this layout, with the two copies of each animal 14
        // slots apart (e.g. 8 and 22).
        arrayAnimal.Add(img_Gold_Dragon_1);
        arrayAnimal.Add(img_Red_Dragon_1);
        arrayAnimal.Add(img_Red_Rabbit_1);
        arrayAnimal.Add(img_Red_Monkey_1);
        arrayAnimal.Add(img_Red_Bear_1);
        arrayAnimal.Add(img_Red_Elephant_1);
        arrayAnimal.Add(img_Red_Lion_1);

        arrayAnimal.Add(img_Gold_Dragon_2);
        arrayAnimal.Add(img_Green_Rabbit_1);
        arrayAnimal.Add(img_Green_Monkey_1);
        arrayAnimal.Add(img_Green_Bear_1);
        arrayAnimal.Add(img_Green_Elephant_1);
        arrayAnimal.Add(img_Green_Lion_1);
        arrayAnimal.Add(img_Red_Dragon_2);

        arrayAnimal.Add(img_Gold_Dragon_3);
        arrayAnimal.Add(img_Red_Dragon_3);
        arrayAnimal.Add(img_Red_Rabbit_2);
        arrayAnimal.Add(img_Red_Monkey_2);
        arrayAnimal.Add(img_Red_Bear_2);
        arrayAnimal.Add(img_Red_Elephant_2);
        arrayAnimal.Add(img_Red_Lion_2);

        arrayAnimal.Add(img_Gold_Dragon_4);
        arrayAnimal.Add(img_Green_Rabbit_2);
        arrayAnimal.Add(img_Green_Monkey_2);
        arrayAnimal.Add(img_Green_Bear_2);
        arrayAnimal.Add(img_Green_Elephant_2);
        arrayAnimal.Add(img_Green_Lion_2);
        arrayAnimal.Add(img_Red_Dragon_4);

        // Eight tracks; FinishAGame cycles through them with a modulo on the list count.
        arrayBgrSound.Add(music_1);
        arrayBgrSound.Add(music_2);
        arrayBgrSound.Add(music_3);
        arrayBgrSound.Add(music_4);
        arrayBgrSound.Add(music_5);
        arrayBgrSound.Add(music_6);
        arrayBgrSound.Add(music_7);
        arrayBgrSound.Add(music_8);

        // This order fixes the button indices GetResultOfGame returns and which ArrayOfBet column
        // each animal button receives.
        arrayButton.Add(btnGreenRabbit);
        arrayButton.Add(btnGreenMonkey);
        arrayButton.Add(btnGreenBear);
        arrayButton.Add(btnGreenElephant);
        arrayButton.Add(btnGreenLion);

        arrayButton.Add(btnredLion);
        arrayButton.Add(btnredElephant);
        arrayButton.Add(btnredBear);
        arrayButton.Add(btnredMonkey);
        arrayButton.Add(btnredRabbit);

        arrayButton.Add(btnDragon);
        arrayButton.Add(btnGreen);
        arrayButton.Add(btnRed);

        audioSource = GetComponent<AudioSource>();
        // Plays the first track once; later tracks start only when FinishAGame runs.
        audioSource.PlayOneShot(arrayBgrSound[indexOfMusic]);

        // The gold image appears only while a special run warms up.
        imgGold.enabled = false;

        ShowGUI();
    }

    /// <summary>
    /// Lays out the canvases for the current screen, applies the first odds row, loads credit and
    /// shows the empty result history; called once from Start.
    /// </summary>
    private void ShowGUI()
    {
        // View height in width units, e.g. a 1080x1440 screen gives 1440 * 18 / 1080 = 24.
        height = Screen.height * width / Screen.width;
        Vector3 v = canvas_Bet.transform.localPosition;
        // Bet canvas sits near the bottom: -24 / 2 + 5.4 = -6.6 in that example.
        v.y = -height / 2.0f + width * 0.3f;
        canvas_Bet.transform.localPosition = v;

        v = canvas_Bgr.transform.localPosition;
        v.y = -height * 0.05f + width * 0.3f;
        canvas_Bgr.transform.localPosition = v;

        v = canvas_GUI.transform.localPosition;
        v.y = -height * 0.05f + width * 0.3f;
        canvas_GUI.transform.localPosition = v;

        // Fits the GUI canvas into 90% of the height minus 0.6 widths over 15 units; for height 24
        // it is (21.6 - 10.8) / 15 = 0.72, so the canvas shrinks, while results of 1 or more leave
        // its scale unchanged.
        float fScale = ((height * 0.9f) - (width * 0.6f)) / 15.0f;
        if (fScale < 1.0f)
        {
            v = canvas_GUI.transform.localScale;
            v.x = v.y = v.z = fScale;
            canvas_GUI.transform.localScale = v;
        }

        // The int overload of Random.Range excludes its upper bound, so the row is 0..4.
        randomOdd = UnityEngine.Random.Range(0, 5);
        UpdateOddValue();

        // Credit is stored as a string so it can hold a long; a missing key starts the player at
        // 1000.
        creditPoint = Int64.Parse(PlayerPrefs.GetString(CreditKey, "1000"));
        if (creditPoint <= 0)
        {
            // With no credit the insert button takes the play button's place.
            ShowInsertButton(true);
        }

        txtCredit.text = "" + creditPoint;

        imgWinner.GetComponent<WinnerScript>().ShowResultView(true, strWinner);
        strWinner = "";
    }

    // Update is called once per frame
    void Update()
    {
        // Keyboard shortcut for the play button; ButtonStartTouch does its own status checks.
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            ButtonStartTouch();
        }

        // Cycles imgGold0..imgGold3 at one frame per 0.1 s.
        if (imgGold.enabled)
        {
            timeChangeGold += Time.deltaTime;
            if (timeChangeGold >= 0.1f)
            {
                timeChangeGold = 0.0f;

                goldIndex = (goldIndex + 1) % 4;

                AnimalScript.ChangeImage(imgGold, "Images/imgGold" + goldIndex);
            }
        }

        // Normal run: each slot the wheel passes is highlighted, and when the wheel stops the
        // round settles; FinishAGame changes the status, so this branch settles only once per
        // stop.
        if (gameStatus == GameStatus.GameStatus_Normal_Run)
        {
            if (currentTag != wheelImage.GetComponent<WheelScript>().GetIndexOfWheel())
            {
                currentTag = wheelImage.GetComponent<WheelScript>().GetIndexOfWheel();
                arrayAnimal[currentTag].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Grant;
            }

            if (!wheelImage.GetComponent<WheelScript>().isWheel)
            {
                FinishAGame();
                // FinishAGame has just set currentTag to nextTag, so this marks the stopped slot.
                arrayAnimal[currentTag].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Selected;

                // Prepending keeps the newest result first, so after a bonus spin the bonus slot's
                // name comes before the dragon slot's.
                strWinner = arrayAnimal[currentTag].GetComponent<AnimalScript>().imgName + "," + strWinner;
            }
        }

        // A special run ends in a bonus spin instead of a payout.
        if (gameStatus == GameStatus.GameStatus_Special_Run)
        {
            if (currentTag != wheelImage.GetComponent<WheelScript>().GetIndexOfWheel())
            {
                currentTag = wheelImage.GetComponent<WheelScript>().GetIndexOfWheel();
                arrayAnimal[currentTag].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Grant;
            }

            if (!wheelImage.GetComponent<WheelScript>().isWheel)
            {
                // Set before FinishLong switches to Finish_Long, because the Finish_Long check
                // below runs in this same frame and must not settle the round at once.
                wheelImage.GetComponent<WheelScript>().isLongBonus = true;
                FinishLong();
                arrayAnimal[currentTag].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Selected;

                strWinner = arrayAnimal[currentTag].GetComponent<AnimalScript>().imgName + "," + strWinner;
            }
        }

        // Waits for isLongBonus to turn false, then pays out the same way a normal stop does.
        if(gameStatus == GameStatus.GameStatus_Finish_Long)
        {
            if (currentTag != wheelImage.GetComponent<WheelScript>().GetIndexOfWheel())
            {
                currentTag = wheelImage.GetComponent<WheelScript>().GetIndexOfWheel();
                arrayAnimal[currentTag].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Grant;
            }

            if (!wheelImage.GetComponent<WheelScript>().isLongBonus)
            {
                FinishAGame();
                arrayAnimal[currentTag].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Selected;

                strWinner = arrayAnimal[currentTag].GetComponent<AnimalScript>().imgName + "," + strWinner;
            }
        }
    }

    /// <summary>
    /// Shows the dragon result, then after 4.5 s LongBonus spins the wheel again from that slot.
    /// </summary>
    private void FinishLong()
    {
        this.gameStatus = GameStatus.GameStatus_Finish_Long;

        currentTag = nextTag;

        // This GetResultOfGame call flags the dragon slot, selects the dragon button and sets its
        // odd.
        imgWinner.GetComponent<WinnerScript>().ShowWinnerBySender(arrayButton[GetResultOfGame()]);

        StartCoroutine(LongBonus(4.5f));
    }

    IEnumerator LongBonus(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        imgWinner.GetComponent<WinnerScript>().ShowWinnerView(false);

        // A bound of 720 skips both dragon bands of GetNextTagWithMax, so the bonus always lands
        // on one of the ten animal kinds.
        nextTag = GetNextTagWithMax(720);

        wheelImage.GetComponent<WheelScript>().BonusSpin(currentTag, nextTag);
    }

    /// <summary>
    /// Settles a stop: advances the music, shows the winner, pays every selected button and
    /// schedules ChangeToRelax.
    /// </summary>
    private void FinishAGame()
    {
        this.gameStatus = GameStatus.GameStatus_Finish;

        //change music bgr
        indexOfMusic = (indexOfMusic + 1) % arrayBgrSound.Count;
        audioSource.PlayOneShot(arrayBgrSound[indexOfMusic]);

        currentTag = nextTag;

        // Calling GetResultOfGame again reselects the winning button and its team, which
        // ButtonStartTouch cleared, and for a gold dragon slot draws the fresh odd that the payout
        // below uses.
        imgWinner.GetComponent<WinnerScript>().ShowWinnerBySender(arrayButton[GetResultOfGame()]);

        for (int i = 0; i < arrayButton.Count; i++)
        {
            if (arrayButton[i].GetComponent<ButtonBetScript>().isSelected)
            {
                // Pays odd × stake on each selected button, e.g. 10 staked on a green rabbit with
                // odd 6 adds 60, plus the green team button's own odd × stake if that was bet too.
                winBet += arrayButton[i].GetComponent<ButtonBetScript>().oddValue * arrayButton[i].GetComponent<ButtonBetScript>().betValue;
            }
        }
        txtWin.text = "" + winBet;

        // Winning slots stay shown as selected, and their flag is dropped so it does not carry
        // into the next round.
        for (int i = 0; i < arrayAnimal.Count; i++)
        {
            if (arrayAnimal[i].GetComponent<AnimalScript>().isWinner)
            {
                arrayAnimal[i].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Selected;
                arrayAnimal[i].GetComponent<AnimalScript>().isWinner = false;
            }
        }

        StartCoroutine(ChangeToRelax(5.0f));
    }

    /// <summary>
    /// After 5 s: banks the payout, may show an ad, and resets the screen, slots, buttons and odds
    /// for the next round.
    /// </summary>
    IEnumerator ChangeToRelax(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        creditPoint += winBet;
        winBet = 0;
        // Persisted here so the winnings survive a restart.
        PlayerPrefs.SetString(CreditKey, "" + creditPoint);

        txtWin.text = "" + winBet;
        txtCredit.text = "" + creditPoint;
        if (creditPoint <= 0)
        {
            ShowInsertButton(true);
        }
        else
        {
            // Only rounds that leave credit count toward ads; every fifth shows an interstitial
            // through the base class.
            adsCount++;
            if (adsCount >= 5)
            {
                adsCount = 0;
                ShowInterstitialAds();
            }
        }

        imgWinner.GetComponent<WinnerScript>().ShowWinnerView(false);

        this.gameStatus = GameStatus.GameStatus_Relax;

        imgWinner.GetComponent<WinnerScript>().ShowResultView(true, strWinner);
        strWinner = "";

        wheelImage.GetComponent<WheelScript>().ChangeWaterfall(0);

        for (int i = 0; i < arrayAnimal.Count; i++)
        {
            arrayAnimal[i].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Relax;
        }

        for (int i = 0; i < arrayButton.Count; i++)
        {
            arrayButton[i].GetComponent<ButtonBetScript>().UpdateSelectedStatus(false);
        }

        bgrCyan.enabled = false;
        bgrYellow.enabled = true;
        //update random odd value
        randomOdd = (randomOdd + 1) % 5;
        // Moves to the next odds row, wrapping 4 back to 0, which also changes the draw thresholds
        // for the next spin.
        UpdateOddValue();
    }

    /// <summary>
    /// Fills the ten animal buttons from row randomOdd, e.g. row 4, button 0 reads entry 40 = 5;
    /// Count - 3 leaves out dragon, green and red, and only the dragon gets an odd elsewhere, in
    /// GetResultOfGame.
    /// </summary>
    private void UpdateOddValue()
    {
        for (int i = 0; i < arrayButton.Count - 3; i++)
        {
            arrayButton[i].GetComponent<ButtonBetScript>().UpdateOddValue(ArrayOfBet[randomOdd * 10 + i]);
        }
    }

    /// <summary>
    /// Starts a round from Relax or Betting: takes the stake, picks the target slot and launches
    /// either a normal or a special run.
    /// </summary>
    public void ButtonStartTouch()
    {
        // Total stake across all 13 buttons, dragon and teams included.
        long betAll = 0;
        for (int i = 0; i < arrayButton.Count; i++)
        {
            betAll += arrayButton[i].GetComponent<ButtonBetScript>().betValue;
        }

        // The stake is deducted only on this Relax-to-Betting step; with too little credit every
        // bet is reset and no round starts.
        if (gameStatus == GameStatus.GameStatus_Relax)
        {
            gameStatus = GameStatus.GameStatus_Betting;

            //check credit enough to playing
            if (creditPoint >= betAll)
            {
                creditPoint -= betAll;
                txtCredit.text = "" + creditPoint;
            }
            else
            {
                for (int i = 0; i < arrayButton.Count; i++)
                {
                    arrayButton[i].GetComponent<ButtonBetScript>().ResetValue();
                }
                betAll = 0;
            }
        }

        //if fisrt touch, create a value for they run
        if (gameStatus == GameStatus.GameStatus_Betting && betAll > 0)
        {
            // Hides last round's result history while the wheel runs.
            imgWinner.GetComponent<WinnerScript>().ShowResultView(false, "");
            PlayerPrefs.SetString(CreditKey, "" + creditPoint);

            bgrCyan.enabled = true;
            bgrYellow.enabled = false;

            audioSource.Stop();

            // The new spin starts where the last one stopped.
            currentTag = nextTag;
            // A bound of 744 lets the draw reach the dragon bands 720..743.
            nextTag = GetNextTagWithMax(744);

            gameStatus = GameStatus.GameStatus_Start;

            // Used here only to choose the run type; the selection it sets is cleared just below
            // and redone when the spin settles.
            int result = GetResultOfGame();
            //hide all button selected
            for (int i = 0; i < arrayButton.Count; i++)
            {
                arrayButton[i].GetComponent<ButtonBetScript>().UpdateSelectedStatus(false);
            }

            // Button 10 is the dragon, reached from slots 0, 1, 7, 13, 14, 15, 21 and 27.
            if (result == 10)
            {
                audioSource.PlayOneShot(specialRun_Sound);

                for (int i = 0; i < arrayAnimal.Count; i++)
                {
                    arrayAnimal[i].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Selected;
                }

                // Special timeline: gold flashes for 8 s, then the wheel spins with 3, and 1.25 s
                // later Update starts watching it.
                StartCoroutine(StartSpecialRun(8.0f));
                imgGold.enabled = true;
            }
            else
            {
                audioSource.PlayOneShot(start_Sound);

                for (int i = 0; i < arrayAnimal.Count; i++)
                {
                    arrayAnimal[i].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Idle;
                }

                // Normal timeline: a 0.5 s pause, a spin with 1, and 1.25 s later Update starts
                // watching it.
                StartCoroutine(StartNormalRun(0.5f));
            }
        }
    }

    IEnumerator StartSpecialRun(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        wheelImage.GetComponent<WheelScript>().NormalSpin(currentTag, nextTag, 3);

        StartCoroutine(SpinOfSpecial(1.25f));

        imgGold.enabled = false;

        for (int i = 0; i < arrayAnimal.Count; i++)
        {
            arrayAnimal[i].GetComponent<AnimalScript>().currentStatus = AnimalScript.AnimalStatus.Animal_Start_Idle;
        }
    }

    IEnumerator SpinOfSpecial(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        gameStatus = GameStatus.GameStatus_Special_Run;
    }

    IEnumerator StartNormalRun(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        audioSource.PlayOneShot(normalRun_Sound);

        wheelImage.GetComponent<WheelScript>().NormalSpin(currentTag, nextTag, 1);

        StartCoroutine(SpinOfNormal(1.25f));
    }

    IEnumerator SpinOfNormal(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        gameStatus = GameStatus.GameStatus_Normal_Run;
    }

    /// <summary>
    /// Draws from 0 to _maxValue - 1 in bands: 740..743 give a gold dragon slot, 720..739 a red
    /// dragon slot, and below 720 row randomOdd of ArrayRandom picks the animal, highest band
    /// first.
    /// </summary>
    private int GetNextTagWithMax(int _maxValue)
    {
        int index = 0;
        int randomMax = UnityEngine.Random.Range(0, _maxValue);

        if (randomMax >= 740)
        {
            // randomMax - 740 is 0..3, giving slot 0, 7, 14 or 21.
            index = (randomMax - 740) * 7;
        }
        else if (randomMax >= 720)
        {
            // randomMax % 4 picks one of the red dragon slots 1, 13, 15 or 27.
            if ((randomMax % 4) == 0)
                index = 1;
            else if ((randomMax % 4) == 1)
                index = 13;
            else if ((randomMax % 4) == 2)
                index = 15;
            else
                index = 27;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 1])
        {
            // (randomOdd + 1) * 9 - k reads entry 9 - k of the current row, so this first test
            // uses the row's largest threshold; the parity of randomMax picks the first copy or
            // the one 14 slots later, e.g. row 0 and a draw of 601 give 2 + 14 = 16.
            index = 2 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 2])
        {
            index = 3 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 3])
        {
            index = 4 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 4])
        {
            index = 5 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 5])
        {
            index = 6 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 6])
        {
            index = 12 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 7])
        {
            index = 11 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 8])
        {
            index = 10 + (randomMax % 2) * 14;
        }
        else if (randomMax >= ArrayRandom[(randomOdd + 1) * 9 - 9])
        {
            index = 9 + (randomMax % 2) * 14;
        }
        else
        {
            // Below the row's smallest threshold, e.g. a draw of 50 in row 0 gives slot 8.
            index = 8 + (randomMax % 2) * 14;
        }

        return index;
    }

    /// <summary>
    /// Maps nextTag to its bet button index, flags that slot as winner, selects the button and its
    /// team, and for dragon slots sets the dragon odd; called when a run starts and again when each
    /// spin settles.
    /// </summary>
    private int GetResultOfGame()
    {
        int index = 10;

        arrayAnimal[nextTag].GetComponent<AnimalScript>().isWinner = true;

        switch (nextTag)
        {
            case 8:
            case 22:
                index = 0;
                break;

            case 9:
            case 23:
                index = 1;
                break;

            case 10:
            case 24:
                index = 2;
                break;

            case 11:
            case 25:
                index = 3;
                break;

            case 12:
            case 26:
                index = 4;
                break;

            case 6:
            case 20:
                index = 5;
                break;

            case 5:
            case 19:
                index = 6;
                break;

            case 4:
            case 18:
                index = 7;
                break;

            case 3:
            case 17:
                index = 8;
                break;

            case 2:
            case 16:
                index = 9;
                break;

            case 1:
            case 13:
            case 15:
            case 27:
                // Red dragon slots pay a fixed odd of 24.
                btnDragon.GetComponent<ButtonBetScript>().oddValue = 24;
                index = 10;
                break;

            case 0:
            case 7:
            case 14:
            case 21:
                // Gold dragon slots draw an odd from 30 to 102, fresh on every call.
                btnDragon.GetComponent<ButtonBetScript>().oddValue = UnityEngine.Random.Range(30, 103);
                index = 10;
                break;

            default:
                // Any other tag also falls to the dragon button.
                index = 10;
                break;
        }

        arrayButton[index].GetComponent<ButtonBetScript>().UpdateSelectedStatus(true);

        //check the winner team
        if(index <= 4)
        {
            // Indices 0-4 are green animals and 5-9 red ones; the dragon selects neither team.
            btnGreen.GetComponent<ButtonBetScript>().UpdateSelectedStatus(true);
        }
        else
        {
            if (index <= 9)
            {
                btnRed.GetComponent<ButtonBetScript>().UpdateSelectedStatus(true);
            }
        }

        return index;
    }

    /// <summary>
    /// On its first call in Relax it clears every stake and enters Betting; in every status it
    /// refreshes the credit text.
    /// </summary>
    public void UpdateValue()
    {
        if (gameStatus == GameStatus.GameStatus_Relax)
        {
            for (int i = 0; i < arrayButton.Count; i++)
            {
                arrayButton[i].GetComponent<ButtonBetScript>().ResetValue();
            }

            gameStatus = GameStatus.GameStatus_Betting;
        }

        txtCredit.text = "" + creditPoint;
    }

    public void ButtonMinBetTouch()
    {
        if (gameStatus == GameStatus.GameStatus_Relax || gameStatus == GameStatus.GameStatus_Betting)
        {
            // Multiplying by ten and wrapping past 1000 back to 1 makes the cycle 1, 10, 100,
            // 1000.
            minBet *= 10;

            if (minBet > 1000)
            {
                minBet = 1;
            }

            txtMinBet.text = "" + minBet;
        }
    }

    /// <summary>
    /// Refills credit to 1000 in any status, restores the play button and shows an interstitial,
    /// restarting the five-round ad count.
    /// </summary>
    public void ButtonInsertTouch()
    {
        ShowInsertButton(false);
        creditPoint = 1000;
        PlayerPrefs.SetString(CreditKey, "" + creditPoint);
        txtCredit.text = "" + creditPoint;
        adsCount = 0;
        ShowInterstitialAds();
    }

    /// <summary>
    /// Neu tra ve true thi insert button hien thi va play button hide
    /// nguoc lai play button show
    /// </summary>
    /// <param name="_showInsert"></param>
    private void ShowInsertButton(bool _showInsert)
    {
        // The two buttons trade y positions -4.2 and -14.2 instead of being enabled or disabled; x
        // and z stay as they are.
        Vector3 vPlay = btnPlay.transform.localPosition;
        Vector3 vInsert = btnInsert.transform.localPosition;

        if (_showInsert)
        {
            vPlay.y = -14.2f;
            vInsert.y = -4.2f;
        }
        else
        {
            vPlay.y = -4.2f;
            vInsert.y = -14.2f;
        }

        btnPlay.transform.localPosition = vPlay;
        btnInsert.transform.localPosition = vInsert;
    }

    public void ButtonRateTouch()
    {
        // Opens the store page only between rounds; the market URI targets the store app, and the
        // web address is tried if that call throws.
        if (gameStatus == GameStatus.GameStatus_Betting || gameStatus == GameStatus.GameStatus_Relax)
        {
            try
            {
                Application.OpenURL("market://details?id=" + appPackageName);
            }
            catch
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + appPackageName);
            }
        }
    }
}
