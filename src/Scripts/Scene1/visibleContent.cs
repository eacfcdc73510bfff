/*
 * Shows the size panel and sets up one input per sizeButton from a Shape. A button named x, y, z
 * or sides is shown when the matching change flag is true. Its input gets the value as "<value>
 * cm", or as the bare count for sides. A missing value becomes "1 cm" or "3", and a missing flag
 * hides the button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

[Serializable]
public class sizeButton
{
    public string name;
    public GameObject obj;
    public TMP_InputField input;

    public sizeButton(string _name, GameObject _obj, TMP_InputField _input)
    {
        name = _name;
        obj = _obj;
        input = _input;
    }
}

public class visibleContent : MonoBehaviour
{
    [SerializeField]
    private GameObject sizePannel;

    public List<sizeButton> buttons;
    private bool active;

    private string size;

    public void setActiveContent(Shape o)
    {
        sizePannel.SetActive(true);
        foreach(sizeButton sb in buttons)
        {
            // active is reset for each button, so a null or false flag hides it.
            active = false;

            switch (sb.name)
            {
                case "x":
                    // The null checks and the (bool) cast work on the Shape's nullable fields.
                    if(o.changeX != null)
                    {
                        active = (bool)o.changeX;
                    }

                    if(o.x != null)
                    {
                        // Concatenation uses the current culture, so 2.5 shows as "2.5 cm" or "2,5
                        // cm" depending on locale.
                        size = o.x + " cm";
                    }
                    else
                    {
                        size = "1 cm";
                    }

                    break;
                case "y":
                    
                    if (o.changeY != null)
                    {
                        active = (bool)o.changeY;
                    }

                    if (o.y != null)
                    {
                        size = o.y + " cm";
                    }
                    else
                    {
                        size = "1 cm";
                    }

                    break;
                case "z":
                    if (o.changeZ != null)
                    {
                        active = (bool)o.changeZ;
                    }

                    if (o.z != null)
                    {
                        size = o.z + " cm";
                    }
                    else
                    {
                        size = "1 cm";
                    }

                    break;
                case "sides":
                    if (o.changeSides != null)
                    {
                        active = (bool)o.changeSides;
                    }

                    if (o.sides != null)
                    {
                        size = o.sides + "";
                    }
                    else
                    {
                        size = "3";
                    }

                    break;
                // A button with any other name is hidden, and its input gets the size left over
                // from the previous button.
                default:
                    break;
            }

            sb.obj.SetActive(active);
            sb.input.text = size;
        }
    }
}
