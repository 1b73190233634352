/*
 * Byte-sized screen states. PLAY, not NONE, is zero and therefore the default value.
 */
using LitJson;
using UnityEngine;

public enum SCREEN_EVENT_TYPE : byte
{
    PLAY = 0,
    NONE = 1,
    MAIN = 2
}
