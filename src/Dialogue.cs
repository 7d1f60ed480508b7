/*
 * Serializable record pairing a speaking character with its line.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public enum EnumPersos { Hero, Boss, Rival }
    public EnumPersos persos;
    public string TextToSay;
}
