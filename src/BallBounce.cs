using UnityEngine;

/// <summary>
/// Ball flung by a swipe; the impact sound gets louder with speed.
/// </summary>
public class BallBounce : MonoBehaviour
{
    float startTime;
    Vector3 startPos;

    float factor = 150.0f;
    float lastBounceTime;
    AudioSource fxPlayer;

    void Start()
    {
        fxPlayer = GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        startTime = Time.time;
        startPos = Input.mousePosition;
        // Depth from camera to ball, so the screen point maps onto the ball's plane.
        startPos.z = transform.position.z - Camera.main.transform.position.z;
        startPos = Camera.main.ScreenToWorldPoint(startPos);
    }

    void OnMouseUp()
    {
        Vector3 releasePos = Input.mousePosition;
        releasePos.z = transform.position.z - Camera.main.transform.position.z;
        releasePos = Camera.main.ScreenToWorldPoint(releasePos);
        Vector3 dir = releasePos - startPos;
        // The swipe length also pushes the ball forward into the scene.
        dir.z = dir.magnitude;
        // Dividing by hold time makes a quick flick stronger; a press and release in the same
        // frame counts as one frame.
        dir /= Max(Time.time - startTime, Time.deltaTime);
        rigidbody.AddForce(dir * factor);
    }

    void OnCollisionEnter(Collision collision)
    {
        // The faster of the x and y speeds, in either direction, sets the volume.
        float deltaV = Max(Mathf.Abs(rigidbody.velocity.x), Mathf.Abs(rigidbody.velocity.y));
        if (deltaV > 8f)
        {
            fxPlayer.volume = 1f;
        }
        else if (deltaV > 4f)
        {
            fxPlayer.volume = 0.5f;
        }
        else if (deltaV > 2f)
        {
            fxPlayer.volume = 0.2f;
        }
        else
        {
            fxPlayer.volume = 0f;
        }
        fxPlayer.Play();
    }

    private float Max(float a, float b)
    {
        if (a > b)
        {
            return a;
        }

        return b;
    }
}
