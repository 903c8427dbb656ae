/*
 * Animates one animal icon on a spinning wheel, driven by the public currentStatus field, which
 * other code sets from outside. Each "Start_" state runs its one-time setup (show or hide the
 * selected frame, reset scale and position) and then moves on to its steady state, which Update
 * runs every frame. The steady states are: circling in place (Relax), holding still (Idle),
 * shrinking back after a win (Anim_Grant), and flipping between two sprites (Selected). The checks
 * are separate ifs rather than else-ifs, so a Start state's steady state also runs in that same
 * frame when its check comes later in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalScript : MonoBehaviour
{
    public Image imgAnimal;
    public Image imgSelected;
    public string imgName;
    public bool isWinner;

    /// <summary>
    /// Current angle, in degrees, of the circling motion, kept in the range 0 to 360.
    /// </summary>
    private float animWheel;
    private float speedSpin;
    private float timeChangeImage;
    /// <summary>
    /// Which of the two sprite frames is shown, either 1 or 2.
    /// </summary>
    private int imStatus = 1;

    public TagOfWheel myTag;
    public enum TagOfWheel
    {
        WTag_Gold_Dragon_1, WTag_Red_Dragon_1, WTag_Red_Rabbit_1, WTag_Red_Monkey_1, WTag_Red_Bear_1, WTag_Red_Elephant_1, WTag_Red_Lion_1,
        WTag_Gold_Dragon_2, WTag_Green_Rabbit_1, WTag_Green_Monkey_1, WTag_Green_Bear_1, WTag_Green_Elephant_1, WTag_Green_Lion_1,
        WTag_Red_Dragon_2, WTag_Gold_Dragon_3, WTag_Red_Dragon_3, WTag_Red_Rabbit_2, WTag_Red_Monkey_2, WTag_Red_Bear_2, WTag_Red_Elephant_2, WTag_Red_Lion_2,
        WTag_Gold_Dragon_4, WTag_Green_Rabbit_2, WTag_Green_Monkey_2, WTag_Green_Bear_2, WTag_Green_Elephant_2, WTag_Green_Lion_2, WTag_Red_Dragon_4
    }

    public AnimalStatus currentStatus = AnimalStatus.Animal_Relax;
    public enum AnimalStatus
    {
        Animal_Start_Relax, Animal_Relax, Animal_Start_Idle, Animal_Idle, Animal_Start_Grant, Animal_Anim_Grant, Animal_Start_Selected, Animal_Selected
    }

    // Use this for initialization
    void Start()
    {
        // The integer overload of Random.Range excludes its upper bound, so each animal circles at
        // 45 to 74 degrees per second; this spreads the icons out of step.
        speedSpin = Random.Range(45, 75);
    }

    // Update is called once per frame
    void Update()
    {
        if (currentStatus == AnimalStatus.Animal_Start_Relax)
        {
            imgSelected.enabled = false;
            ScaleAnimalTo85(true);
            currentStatus = AnimalStatus.Animal_Relax;
        }

        if (currentStatus == AnimalStatus.Animal_Relax)
        {
            RunAroundEffect(true);
        }

        if (currentStatus == AnimalStatus.Animal_Start_Idle)
        {
            imgSelected.enabled = false;
            ScaleAnimalTo85(true);
            RunAroundEffect(false);
            currentStatus = AnimalStatus.Animal_Idle;
        }

        if (currentStatus == AnimalStatus.Animal_Start_Grant)
        {
            imgSelected.enabled = true;
            ScaleAnimalTo85(false);
            currentStatus = AnimalStatus.Animal_Anim_Grant;
        }

        if (currentStatus == AnimalStatus.Animal_Anim_Grant)
        {
            // Starts from scale 1, which Start_Grant set, and shrinks by 1 unit per second, so it
            // reaches 0.85 in about 0.15 s before handing over to Start_Idle.
            Vector3 temp = imgAnimal.transform.localScale;
            if (temp.x > 0.85f)
            {
                temp.x -= Time.deltaTime;
            }
            else
            {
                temp.x = 0.85f;
                currentStatus = AnimalStatus.Animal_Start_Idle;
            }

            temp.y = temp.z = temp.x;
            imgAnimal.transform.localScale = temp;
        }

        if (currentStatus == AnimalStatus.Animal_Start_Selected)
        {
            imgSelected.enabled = true;
            ScaleAnimalTo85(false);
            currentStatus = AnimalStatus.Animal_Selected;
        }

        if (currentStatus == AnimalStatus.Animal_Selected)
        {
            timeChangeImage += Time.deltaTime;
            if (timeChangeImage >= 0.2f)
            {
                timeChangeImage = 0;
                // Flips between 1 and 2 (3-1=2, 3-2=1) every 0.2 s, loading sprites
                // "Images/<imgName>1" and "Images/<imgName>2"; Selected has no exit, so it lasts
                // until currentStatus is set from outside.
                imStatus = 3 - imStatus;
                AnimalScript.ChangeImage(imgAnimal, "Images/" + imgName + imStatus);
            }
        }
    }

    /// <summary>
    /// True shrinks to 0.85 and leaves the position alone; false restores full scale and centres
    /// the icon.
    /// </summary>
    void ScaleAnimalTo85(bool _iScale)
    {
        float scl = 1;
        if (_iScale == true)
        {
            scl = 0.85f;
        }
        else
        {
            Vector3 tempPos = imgAnimal.transform.localPosition;
            tempPos.x = tempPos.y = 0;
            imgAnimal.transform.localPosition = tempPos;
        }

        Vector3 temp = imgAnimal.transform.localScale;
        temp.x = temp.y = temp.z = scl;
        imgAnimal.transform.localScale = temp;
    }

    void RunAroundEffect(bool _iRun)
    {
        Vector3 temp = imgAnimal.transform.localPosition;
        if (_iRun == false)
        {
            temp.x = temp.y = 0;
        }
        else
        {
            animWheel += Time.deltaTime * speedSpin;
            if (animWheel > 360)
            {
                animWheel -= 360;
            }

            // Traces a circle of radius 0.1275 around the centre: at angle 0 the icon sits at the
            // top (0, 0.1275), and as the angle grows x turns negative, so it moves
            // counter-clockwise.
            temp.x = -0.1275f * Mathf.Sin(animWheel * 3.14f / 180);
            temp.y = 0.1275f * Mathf.Cos(animWheel * 3.14f / 180);
        }

        imgAnimal.transform.localPosition = temp;
    }

    public static void ChangeImage(Image img, string imageName)
    {
        img.sprite = Resources.Load(imageName, typeof(Sprite)) as Sprite;
    }
}
