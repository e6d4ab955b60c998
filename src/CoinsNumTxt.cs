/*
 * Keeps the coin label and the "CoinsNum" preference in step: skin purchases subtract, while game
 * and video rewards add, and each change is written to both the label and the preference.
 */
using UnityEngine;

using UnityEngine.UI;

public class CoinsNumTxt : MonoBehaviour {


    /// <summary>
    /// Subscribed only while enabled, so coin events raised while this object is inactive are
    /// neither shown nor saved here.
    /// </summary>
    private void OnEnable()
    {
        SkinBtn.CostCoinEvent += CostCoin;
        GameMessager.GetCoinEvent += GetCoin;
        WatchVideoGetRewardBtn.FinishVideoGetCoinEvent += GetCoin;

    }
    private void OnDisable()
    {
        SkinBtn.CostCoinEvent -= CostCoin;
        GameMessager.GetCoinEvent -= GetCoin;
        WatchVideoGetRewardBtn.FinishVideoGetCoinEvent -= GetCoin;
    }

    // Use this for initialization
    void Start () {
        GetComponent<Text>().text = PlayerPrefs.GetInt("CoinsNum").ToString();   
	}

    private void CostCoin(int price)
    {
        // No lower bound: a price above the balance stores a negative count.
        int coinNum = PlayerPrefs.GetInt("CoinsNum") - price;
        GetComponent<Text>().text = coinNum.ToString();
        PlayerPrefs.SetInt("CoinsNum", coinNum);

    }

    private void GetCoin(int coinsNum)
    {
        int coinNum = PlayerPrefs.GetInt("CoinsNum") + coinsNum;
        GetComponent<Text>().text = coinNum.ToString();
        PlayerPrefs.SetInt("CoinsNum", coinNum);
    }
}
