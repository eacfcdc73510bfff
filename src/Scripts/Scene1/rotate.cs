/*
 * Rotates this object while the mouse drags over its collider. Horizontal motion turns it about
 * world up and vertical motion about world right, both scaled by rotateSpeed.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
    [SerializeField]
    private float rotateSpeed = 20f;

    private void OnMouseDrag()
    {
        // This two-argument RotateAround takes radians, hence Deg2Rad.
        float rotateY = Input.GetAxis("Mouse X") * rotateSpeed * Mathf.Deg2Rad;
        float rotateX = Input.GetAxis("Mouse Y") * rotateSpeed * Mathf.Deg2Rad;

        transform.RotateAround(Vector3.up, -rotateY);
        transform.RotateAround(Vector3.right, rotateX);
    }
}
