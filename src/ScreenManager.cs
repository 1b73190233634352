using UnityEngine;


/// <summary>
/// Empty MonoBehaviour; so far only the type of UIPop.screen_manager.
/// </summary>
public class ScreenManager : MonoBehaviour
{

}
