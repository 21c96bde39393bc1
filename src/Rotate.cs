using UnityEngine;

public class Rotate : MonoBehaviour
{
    private Vector3 angle;

    // Start is called before the first frame update
    void Start()
    {
        angle = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Spins around Y at 100 degrees per second, independent of frame rate.
        angle.y += Time.deltaTime * 100.0f;
        transform.eulerAngles = angle;
    }
}
