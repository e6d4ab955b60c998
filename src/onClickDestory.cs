/*
 * Destroys this object when the left mouse button is released.
 */
using UnityEngine;

public class onClickDestory : MonoBehaviour
{
    void Update()
    {
        if(Input.GetMouseButtonUp(0)){
            Destroy(gameObject);
        }
    }
}
