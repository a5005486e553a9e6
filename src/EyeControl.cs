/*
 * Makes a pair of eyes follow a touch. While any touch is down, the pointer's world position is
 * divided by 24 and clamped to ±0.04, and the result is one offset applied to both eyes from their
 * rest positions. Each frame with a touch restarts LookNormal, so the eyes return to rest three
 * seconds after the last touch.
 */
using UnityEngine;
using System.Collections;

public class EyeControl : MonoBehaviour
{

    public GameObject left_eye;
    public GameObject right_eye;
    public bool isActive = true;
    private Vector3 mousePosition;
    private Vector3 lPosition;
    private Vector3 rPosition;
    private float tempX;
    private float tempY;
    private const float adjuster = 24.0f;
    private const float max = 0.04f;

    void Start()
    {
        lPosition = left_eye.transform.position;
        rPosition = right_eye.transform.position;
    }

    void Update()
    {
        if (isActive &&  Input.touchCount>0)
        {

            mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

            // The horizontal offset uses the absolute world x: for example, x = 0.6 gives 0.025,
            // while x = 2 gives 0.083 and is clamped to 0.04.
            tempX = DistanceCal(mousePosition.x);
            // The vertical offset is measured from the left eye's current position, which already
            // includes the last offset.
            tempY = DistanceCal(mousePosition.y - left_eye.transform.position.y);
            
            // Both eyes shift by the same offset from their rest positions.
            left_eye.transform.position = lPosition + new Vector3(tempX, tempY, 0f);
            right_eye.transform.position = rPosition + new Vector3(tempX, tempY, 0f);
            StopAllCoroutines();
            StartCoroutine(LookNormal());
        }
    }

    IEnumerator LookNormal()
    {
        yield return new WaitForSeconds(3f);
        left_eye.transform.position = lPosition;
        right_eye.transform.position = rPosition;
    }

    private float DistanceCal(float m)
    {
        float result = m / adjuster;
        if (result > max)
        {
            return max;
        }
        if (result < -max)
        {

            return -max;
        }

        return result;
    }
}
