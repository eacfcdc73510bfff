/*
 * Holds a reference to the shapeMaker of the main shape.
 */
using UnityEngine;

public class createShape : MonoBehaviour
{
    public shapeMaker ms;
}
