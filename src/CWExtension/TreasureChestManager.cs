/*
 * Runs a tap-to-open treasure chest popup on a UI object that persists across scene loads.
 * ShowTreature resets a fill meter, picks a random opening threshold, hides the helper banner and
 * starts the close-button timer. Each tap raises the meter, which Update drains and smooths every
 * frame. Crossing the threshold rolls a coin reward and switches to the opened panel, whose button
 * passes the reward to the caller's callback and hides everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CWExtension
{
    public class TreasureChestManager : MonoBehaviour
    {
        private static object _lock = new object();
        /// <summary>
        /// Returns the instance set in Awake, or the first one found in the scene if none is held
        /// yet. With several in the scene it logs an error but still returns the held one, and it
        /// yields null when none exists.
        /// </summary>
        public static TreasureChestManager Instance
        {
            get
            {

                lock (_lock)
                {   //当有多线程时 保证只有一个实例对象
                    if (_instance == null)
                    {
                        _instance = FindObjectOfType(typeof(TreasureChestManager)) as TreasureChestManager;
                    }

                    if (FindObjectsOfType(typeof(TreasureChestManager)).Length > 1)
                    {
                        Debug.LogError("TreasureChestManager Something went really wrong " +
                           " - there should never be more than 1 singleton!" +
                           " Reopenning the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        Debug.Log("TreasureChestManager Using instance not Init !");
                    }


                    return _instance;
                }
            }
        }


        /// <summary>
        /// Subtracted once per frame and not scaled by frame time: at 60 frames per second, 0.003
        /// drains 0.18 a second.
        /// </summary>
        [Header("狂点消减速度")]
        public float slowSpeed = 0.003f;
        [Header("最少可获得金币数")]
        public int minGetCoinNum = 50;
        [Header("最多可获得金币数")]
        public int maxGetCoinNum = 100;
        [Header("延时显示关闭按钮时间")]
        public float delayShowCloseBtnTime = 2f;

        /// <summary>
        /// The close button reads this flag too, so it also governs the banner after closing
        /// without a reward.
        /// </summary>
        [Header("是否显示banner,在点击获取后")]
        public bool isShowBannerAfterClickGetBtn = true;

        private static TreasureChestManager _instance;
        /// <summary>
        /// Set only by ShowTreature and invoked with the coin count when the reward is taken.
        /// </summary>
        private System.Action<int> getCoinCallBack;

        private Transform treatureBG;
        private Image treatureLightImg;
        private Button crazyClickBtn;
        private Button CloseBtn;

        private Transform treatureOpenBG;
        private Button getTreatureBtn;

        private GameObject BG;
        private Text getCoinText;


        private bool isClickStatus;       //判断是否是台在点击状态
        private float canGetTreatureValue;    //可获得宝藏的临界值
        private float currentFillValue;   //当前填充值
        private int getCoinNum;           //获得金币数

        /// <summary>
        /// A newer instance takes over the singleton slot. FindChild runs here, so the child
        /// hierarchy must exist before ShowTreature is called.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            FindChild();

            Debug.Log("Treasure Chest Init!");
        }


        private void Update()
        {
            if (isClickStatus)
            {
                // This check lets the meter dip just under zero for one frame before it is reset
                // to 0.
                if (currentFillValue >= 0)
                {
                    currentFillValue -= slowSpeed;
                }
                else
                {
                    currentFillValue = 0;
                }

                // Moves the shown fill 80% of the remaining gap each frame: heading from 0 toward
                // 0.5, it shows 0.4 and then 0.48.
                treatureLightImg.fillAmount = Mathf.Lerp(treatureLightImg.fillAmount, currentFillValue, 0.8f);

            }
        }

        private void FindChild()
        {
            // Transform.Find returns null for a missing name, so renaming any of these children
            // makes Awake throw.
            BG = transform.Find("BG").gameObject;

            treatureBG = transform.Find("TreatureBG");
            treatureLightImg = treatureBG.Find("treatureLight").GetComponent<Image>();
            crazyClickBtn = treatureBG.Find("CrazyClickBtn").GetComponent<Button>();
            crazyClickBtn.onClick.AddListener(CrazyClickBtnListener);
            Debug.Log(crazyClickBtn);
            CloseBtn = treatureBG.Find("CloseBtn").GetComponent<Button>();
            CloseBtn.onClick.AddListener(CloseBtnListener);


            treatureOpenBG = transform.Find("TreatureOpenBG");
            // This has the same name as the tap button, but it is looked up under the opened
            // panel, so it is a different button.
            getTreatureBtn = treatureOpenBG.Find("CrazyClickBtn").GetComponent<Button>();
            getTreatureBtn.onClick.AddListener(GetTreatureBtnListener);
            getCoinText = treatureOpenBG.Find("GetCoinText").GetComponent<Text>();


            treatureBG.gameObject.SetActive(false);
            treatureOpenBG.gameObject.SetActive(false);


        }

        private void CloseBtnListener()
        {
            treatureBG.gameObject.SetActive(false);
            isClickStatus = false;
            BG.SetActive(false);

            if (isShowBannerAfterClickGetBtn)
            {
                ZENDAZAManager.Instance.ShowHelperBannerView();
            }
        }


        private void CrazyClickBtnListener()
        {

            // The threshold lies between 0.6 and 1 and each tap adds 0.1 to 0.2, so opening takes
            // 3 to 10 taps plus whatever the drain removes.
            currentFillValue += Random.Range(0.1f, 0.2f);

            if (currentFillValue >= canGetTreatureValue)
            {
                // The int overload excludes its maximum, so + 1 lets maxGetCoinNum be given too.
                getCoinNum = Random.Range(minGetCoinNum, maxGetCoinNum + 1);
                getCoinText.text = "恭喜你获得" + getCoinNum + "金币";

                ZENDAZAManager.Instance.ShowHelperBannerView();
                // Clears isClickStatus, so Update stops draining the meter once the chest is open.
                ShowTreatureOpen();
            }
        }


        private void GetTreatureBtnListener()
        {
            // Without a callback from ShowTreature, the reward is not passed on, but the panels
            // still close.
            if (getCoinCallBack != null)
            {
                getCoinCallBack(getCoinNum);
            }

            treatureBG.gameObject.SetActive(false);
            treatureOpenBG.gameObject.SetActive(false);
            isClickStatus = false;
            BG.SetActive(false);

            if (isShowBannerAfterClickGetBtn)
            {
                ZENDAZAManager.Instance.ShowHelperBannerView();
            }

        }


        public void ShowTreature(System.Action<int> getCoinCallBack = null)
        {
            // When ZENDAZAManager has the chest turned off, nothing is shown and the callback is
            // not kept, so the caller gets no reply.
            if (!ZENDAZAManager.Instance.isShowTreasureChest)
            {
                return;
            }

            // Cleared first so that a callback from an earlier showing is not paid again.
            this.getCoinCallBack = null;
            if (getCoinCallBack != null)
            {
                this.getCoinCallBack = getCoinCallBack;
            }

            BG.SetActive(true);

            ZENDAZAManager.Instance.HideHelperBanner();

            CloseBtn.gameObject.SetActive(false);
            currentFillValue = 0;
            treatureLightImg.fillAmount = 0;
            canGetTreatureValue = Random.Range(0.6f, 1f);

            treatureBG.gameObject.SetActive(true);
            treatureOpenBG.gameObject.SetActive(false);
            isClickStatus = true;

            // Started by name, so the coroutine method must keep this name. A timer from an earlier
            // call is stopped first, so it can't show the close button early in this showing.
            StopCoroutine("DelayShowCloseBtn");
            StartCoroutine("DelayShowCloseBtn");
        }


        private void ShowTreatureOpen()
        {
            isClickStatus = false;
            treatureBG.gameObject.SetActive(false);
            treatureOpenBG.gameObject.SetActive(true);
        }


        private IEnumerator DelayShowCloseBtn()
        {
            // WaitForSeconds counts scaled time, so with Time.timeScale at zero the close button
            // stays hidden.
            yield return new WaitForSeconds(delayShowCloseBtnTime);

            if (CloseBtn != null)
            {
                CloseBtn.gameObject.SetActive(true);
            }

        }
    }
}
