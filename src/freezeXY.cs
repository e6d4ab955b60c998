/*
 * Pins the object to its starting x and y each physics step; z stays free.
 */
using UnityEngine;

public class freezeXY : MonoBehaviour
{
    private void FixedUpdate()
    {
        transform.position = new Vector3(x,y,transform.position.z);
    }

    float x, y;
    void Start()
    {
        x = transform.position.x;
        y = transform.position.y;
    }
}
