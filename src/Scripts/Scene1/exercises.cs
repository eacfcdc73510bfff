/*
 * Holds one exercise button's parts: preview camera, texture, image, name label and shapeMaker.
 */
using UnityEngine;
using UnityEngine.UI;

public class exercises : MonoBehaviour
{
    public RenderTexture texture;
    public Camera cam;
    public RawImage img;
    public GameObject text;
    public shapeMaker shapeMaker;
}
