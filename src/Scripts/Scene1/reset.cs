/*
 * When restart is called, disables the assigned createShape and shows the hide object for one
 * second, then re-enables the component and hides the object again.
 */
using System.Collections;
using UnityEngine;

public class reset : MonoBehaviour
{
    public createShape c;
    public GameObject hide;

    public void restart()
    {

        StartCoroutine(res());
    }
    
    IEnumerator res()
    {
        c.enabled = false;
        hide.SetActive(true);

        yield return new WaitForSeconds(1f);

        c.enabled = true;
        hide.SetActive(false);
    }


}
