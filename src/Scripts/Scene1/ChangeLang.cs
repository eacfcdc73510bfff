/*
 * Pairs a name with a scene object; Scene1 pairs "language" with the language label.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeLang
{
    public string name;
    public GameObject obj;
}
