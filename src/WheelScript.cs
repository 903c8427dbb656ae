/*
 * Spins a wheel display of 28 slots, each 12.86 degrees. One image turns steadily every frame,
 * while the waterfall and dragon images are spun on demand. NormalSpin or BonusSpin sets their
 * start angle, travel and speed. Update consumes the travel and clears isWheel when it runs out,
 * and GetIndexOfWheel maps the shared angle back to a slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WheelScript : MonoBehaviour {
    //Shared
    public Image imgWheel;
    private float angleOfWheel;
    
    //Setting angles and positions of wheel and watergun
    public Image imgWaterfall;
    public Image imgDragonHeader;
    private float angleOfDragon;
    
    private float angleOfSpin;
    private float speedOfSpin;
    private float acOfSpin = 1;
    public bool isWheel;
    public bool isLongBonus;

    void Start()
    {
        imgWaterfall.enabled = false;
    }
    //Running wheel and its result
    void Update()
    {
        angleOfWheel -= (Time.deltaTime * 40f);
        if (angleOfWheel < 0)
            angleOfWheel += 360;
        imgWheel.transform.localEulerAngles = new Vector3(0, 0, angleOfWheel);

        if (isWheel == true)
        {
            // In the last 180 degrees of travel the speed factor falls by one per second down to
            // 0.1, slowing the spin before it stops.
            if (angleOfSpin < 180 && acOfSpin > 0.1f)
            {
                acOfSpin -= Time.deltaTime;
                ChangeWaterfall(1);
            }
            //Drawing backgroung Wheel
            angleOfDragon -= (Time.deltaTime * speedOfSpin * acOfSpin);
            angleOfSpin -= (Time.deltaTime * speedOfSpin * acOfSpin);
            //Drawing middle of Wheel
            imgWaterfall.transform.localEulerAngles = new Vector3(0, 0, angleOfDragon);
            imgDragonHeader.transform.localEulerAngles = new Vector3(0, 0, angleOfDragon);
            if (angleOfSpin <= 0)
            {
                isWheel = false;
                if (isLongBonus == true)
                {
                    isLongBonus = false;
                }
            }

        }
    }

    //Change water gun color
    public void ChangeWaterfall(int _waterfallIndex)
    {
        imgWaterfall.enabled = false;
        if (_waterfallIndex == 0)
        {
            imgWaterfall.enabled = false;
            return;
        }
        imgWaterfall.enabled = true;
        AnimalScript.ChangeImage(imgWaterfall, "Images/watergun" + _waterfallIndex); 
    }

    //Turning wheel toward destination
    public void NormalSpin(int _fromIndex, int _toIndex, int _waterfallIndex)
    {
        angleOfDragon = -_fromIndex * 12.86f;
        ChangeWaterfall(_waterfallIndex);
        // Five full turns (140 slots) plus the offset, plus one more turn if the target is behind
        // the start: from 5 to 3 gives 138, then 166.
        int slotCount = _toIndex - _fromIndex + 140;
        if (slotCount < 140)
            slotCount += 28;

        angleOfSpin = slotCount * 12.86f;
        // Base rate that would cover the travel in 5.5 seconds without the slowdown.
        speedOfSpin = angleOfSpin / 5.5f;

        acOfSpin = 1;

        //Wait 1.25s
        StartCoroutine(NormalRunning(1.25f));
    }

    //Turning wheel toward destination
    public void BonusSpin(int _fromIndex, int _toIndex)
    {
        isLongBonus = true;
        angleOfDragon = -_fromIndex * 12.86f;
        ChangeWaterfall(1);
        // One full turn plus the offset, starting without the delay.
        int slotCount = _toIndex - _fromIndex + 28;
        if (slotCount < 28)
            slotCount += 28;

        angleOfSpin = slotCount * 12.86f;
        speedOfSpin = angleOfSpin / 1.6f;

        acOfSpin = 1;

        isWheel = true;
    }

    IEnumerator NormalRunning(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        isWheel = true;
    }

    // Get index of wheel by angle
    public int GetIndexOfWheel()
    {
        // Adding half a slot rounds to the nearest slot: an angle of -64.3 gives 70.73 / 12.86 =
        // 5.5, floored to 5. The % 28 wraps away whole turns of the angle.
        int _iIndex = Mathf.FloorToInt((6.43f - angleOfDragon) / 12.86f);
        return _iIndex % 28;
    }

}
