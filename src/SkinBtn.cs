/*
 * Shop skin button that unlocks or selects the skin whose index it parses from its own GameObject
 * name. Lock state is a bitmask in the "SkinBtnLockState" preference, which defaults to 1 so skin
 * 0 starts unlocked. The selected index is kept in "SelectedSkinIndex". Clicking a locked skin
 * buys it through CostCoinEvent if the player can afford it and shakes the get-coin button if not;
 * clicking an unlocked skin selects it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkinBtn : MonoBehaviour
{
    private int _clickedSkinBtnIndex;
    private int _clickedSkinPrice;

    public Image skinSelectedImg;
    public Image skinLockedImg;
    public Text skinPriceTxt;

    public GameObject getCoinBtn;

    //定义一个消费金币的委托
    public delegate void CostCoinDelegate(int coinsNum);
    //定义一个消费金币的事件
    public static event CostCoinDelegate CostCoinEvent;

	void Start ()
    {
        GetClickedBtnIndexFromBtnName();

        // The price lookup depends on the index, so the name has to be parsed first.
        _clickedSkinPrice = DataController.Instance.skinPriceArray[_clickedSkinBtnIndex];

        if(skinPriceTxt!=null)
        {
            skinPriceTxt.text = _clickedSkinPrice.ToString();
        }

        ShowSkinBtnAccordingThisBtnState();
    }

    public void OnSkinBtnClick()
    {
        // Bit test example: with mask 5 (binary 101), index 1 gives 5 >> 1 = 2, which is even, so
        // the skin is locked; index 2 gives 1, which is odd, so it is unlocked.
        if(((PlayerPrefs.GetInt("SkinBtnLockState", 1)>>_clickedSkinBtnIndex) % 2) == 0)
        {
            int _coinsInPossession = PlayerPrefs.GetInt("CoinsNum");
            if(_clickedSkinPrice <= _coinsInPossession)
            {
                //消费金币
                if (CostCoinEvent != null)
                {
                    // Subscribers do the actual coin deduction; this class only reports the price.
                    CostCoinEvent(_clickedSkinPrice);
                }
                //设置皮肤解封
                PlayerPrefs.SetInt("SkinBtnLockState", PlayerPrefs.GetInt("SkinBtnLockState", 1) | (1 << _clickedSkinBtnIndex));

                ShowSkinBtnAccordingThisBtnState();
            
            }
            else
            {
                // Completing any running tween first keeps repeated clicks from stacking shakes
                // and moving the button off its position.
                getCoinBtn.transform.DOComplete();
                getCoinBtn.transform.DOShakePosition(1, 10);                
            }
        }
        else
        {
            SetThisSkinToBeSelected();
        }
    }

    private void GetClickedBtnIndexFromBtnName()
    {
        // A name like "SkinBtn (3)" splits on the parentheses into "3"; a name without them maps
        // to index 0.
        if(gameObject.name.Contains("(")||gameObject.name.Contains(")"))
        {
            string str = gameObject.name.Split(new Char[] { '(', ')' })[1];
            _clickedSkinBtnIndex = int.Parse(str);
        }
        else
        {
            _clickedSkinBtnIndex = 0;
        }
    }

    private void ShowSkinBtnAccordingThisBtnState()
    {
        if(((PlayerPrefs.GetInt("SkinBtnLockState", 1) >> _clickedSkinBtnIndex) % 2) == 0)
        {
            skinLockedImg.gameObject.SetActive(true);
            skinSelectedImg.gameObject.SetActive(false);
        }
        else
        {
            skinLockedImg.gameObject.SetActive(false);

            if(PlayerPrefs.GetInt("SelectedSkinIndex", 0) == _clickedSkinBtnIndex)
            {
                skinSelectedImg.gameObject.SetActive(true);
            }
            else
            {
                skinSelectedImg.gameObject.SetActive(false);
            }
        }
    }

    private void SetThisSkinToBeSelected()
    {
        // The previous selection is found by its child position, so sibling order under the parent
        // must match the skin indices.
        int _previousSelectedSkinBtnIndex = PlayerPrefs.GetInt("SelectedSkinIndex");

        //将上一次选中的设置为不选状态
        transform.parent.GetChild(_previousSelectedSkinBtnIndex).GetComponent<SkinBtn>().skinSelectedImg.gameObject.SetActive(false);

        //设置新的选中的index
        PlayerPrefs.SetInt("SelectedSkinIndex", _clickedSkinBtnIndex);
        Debug.Log(_clickedSkinBtnIndex);

        //设置新的选中的View
        skinSelectedImg.gameObject.SetActive(true);
    }

}
