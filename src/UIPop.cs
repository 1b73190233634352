/*
 * Animates indexed popup panels open and closed with DOTween, fading each panel's "BG" image and
 * scaling its "Inbox" child. Opening plays a system sound and prepares content for some indices: 4
 * and 5 set a sound slider from Entity.IsSoundSave, and 2 shows a random tip. Popup 2 also starts
 * a countdown coroutine once its open tween completes, and that coroutine pops six numbers in
 * turn. Closing reverses the tweens and deactivates the panel only after the scale tween ends.
 * Button helpers play sounds, block repeat clicks for half a second and quit the app.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins;

using UnityEngine.UI;

public class UIPop : MonoBehaviour
{
    public ScreenManager screen_manager;

    /// <summary>
    /// Indexed by the popup number given to OpenPopup and ClosePopup; each entry needs children
    /// named "BG" (with an Image) and "Inbox", or the Find and GetComponent chains throw.
    /// </summary>
    public List<GameObject> PopupObjs;
    /// <summary>
    /// Tween durations in seconds; opening runs slightly longer than closing.
    /// </summary>
    float OpenSpeed = 0.3f;
    float CloseSpeed = 0.25f;

    public void OpenPopup(int num)
    {
        SingletonComponent<SoundManager>.Instance.SystemSound(1); //소리 출력
        if (num == 4 || num == 5)
        {
            //Set UI of this Popup
            WLSDKManager.Instance.ShowNativeInterstitial();
            PopupObjs[num].transform.Find("Inbox").Find("SoundSlider").GetComponent<Slider>().value = Entity.IsSoundSave;
        }
        if (num == 2)
        {
            Tip_Text();
        }
        Image bg = PopupObjs[num].transform.Find("BG").GetComponent<Image>();
        Transform inbox = PopupObjs[num].transform.Find("Inbox");
        // Resets the background to transparent and the inbox to zero scale before activation, so
        // the animated tweens below start from hidden.
        bg.DOFade(0, 0);
        inbox.DOScale(Vector3.zero, 0);
        PopupObjs[num].SetActive(true);

        bg.DOFade(0.7f, OpenSpeed).SetEase(Ease.OutBack);
        // Popup 2 relies on this callback so its countdown starts only after it has fully scaled
        // in.
        inbox.DOScale(Vector3.one, OpenSpeed).SetEase(Ease.OutBack).OnComplete(() => CompleteOpenPopup(num));
    }
    private void CompleteOpenPopup(int num)
    {
        if (num == 2)
        {
            ContinueCounter();
        }
    }
    public void ClosePopup(int num)
    {
        Image bg = PopupObjs[num].transform.Find("BG").GetComponent<Image>();
        Transform inbox = PopupObjs[num].transform.Find("Inbox");
        bg.DOFade(0, CloseSpeed).SetEase(Ease.InBack);
        // Deactivation waits for the scale tween; the BG fade runs alongside it with no callback.
        inbox.DOScale(Vector3.zero, CloseSpeed).SetEase(Ease.InBack).OnComplete(() => CompleteClosePopup(num));
    }
    private void CompleteClosePopup(int num)
    {
        PopupObjs[num].SetActive(false);
    }

    /// <summary>
    /// Started by name so KillContinueCounter can stop it with StopCoroutine(string), which only
    /// stops coroutines started by name.
    /// </summary>
    public void ContinueCounter()
    {
        StartCoroutine("ContinueCounterActive");
    }

    public void KillContinueCounter()
    {
        StopCoroutine("ContinueCounterActive");
    }

    public List<Transform> ContinueNumbers;
    /// <summary>
    /// Number i starts scaling in at i seconds, so the six take about 6 seconds in all;
    /// ContinueNumbers needs at least six entries.
    /// </summary>
    IEnumerator ContinueCounterActive()
    {
        ContinueNumbers[0].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => CompleteNumber(ContinueNumbers[0]));
        yield return new WaitForSeconds(1f);
        ContinueNumbers[1].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => CompleteNumber(ContinueNumbers[1]));
        yield return new WaitForSeconds(1f);
        ContinueNumbers[2].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => CompleteNumber(ContinueNumbers[2]));
        yield return new WaitForSeconds(1f);
        ContinueNumbers[3].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => CompleteNumber(ContinueNumbers[3]));
        yield return new WaitForSeconds(1f);
        ContinueNumbers[4].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => CompleteNumber(ContinueNumbers[4]));
        yield return new WaitForSeconds(1f);
        ContinueNumbers[5].DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() => CompleteNumber(ContinueNumbers[5]));
        yield return new WaitForSeconds(1f);
    }

    private void CompleteNumber(Transform target)
    {
        // With the 0.5s scale-in, each number holds for 0.3s and shrinks over 0.2s, vanishing 1.0s
        // after it starts, just as the next one begins.
        target.DOScale(0f, 0.2f).SetDelay(0.3f);
    }

    //For Button
    public void OnClickSound(int index)
    {
        SingletonComponent<SoundManager>.Instance.SystemSound(index); //소리 출력 (번호)
        Debug.Log("UIPop.OnClickSound()响应点击");
    }
    public void OnceClickProtector(Button button)
    {
        // Disabling the Button component blocks clicks until the coroutine re-enables it 0.5s
        // later.
        button.enabled = false;
        StartCoroutine(EnableButton(button));
        Debug.Log("UIPop.OnceClickProtector()响应点击");
    }
    IEnumerator EnableButton(Button button)
    {
        yield return new WaitForSeconds(0.5f);
        button.enabled = true;
        
    }
    public void AppQuit()
    {
        // Has no effect when running in the Unity editor.
        Application.Quit();
    }

    private void Tip_Text()
    {
        List<string> text = new List<string>();
        text.Add("Continue the combo by using the blocks that will come up next");
        text.Add("Combo can get bigger points than you think!");
        text.Add("The TNT block is powerful enough to change the flow of the game!");
        text.Add("Be careful with the stone blocks. Game over in a flash!");
        text.Add("How many combo do you have?");
        text.Add("Stone blocks are disappear after a two delete.");
        text.Add("TNT blocks even destroy adjacent blocks when they explode!");
        text.Add("There are four types of wooden blocks.");
        text.Add("If you score, you can see two special blocks.");
        text.Add("If you're having fun, leave a review! Thank you so much.");
        text.Add("Thank you for playing.");
        text.Add("It's very helpful if you leave a review.");
        text.Add("If you're having trouble playing games, check the blanks at the bottom.");
        text.Add("Compare your ranking with your friends!");

        // The integer Random.Range excludes its upper bound, so every tip from 0 to Count-1 can be
        // picked.
        PopupObjs[2].transform.Find("Inbox").Find("TextTip").GetComponent<Text>().text = text[Random.Range(0, text.Count)];

    }
}
