/*
 * Serializable help entry: a kind tag plus a translation key and a sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpRecord
{
    public enum Type
    {
        Image,
        Text
    }

    public Type type;
    public string translationKey;
    public Sprite sprite;
}
