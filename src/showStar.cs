/*
 * Shows a win rating of zero to three stars by setting each of three images to a red or a black
 * sprite. It listens to GameWinRateStarEvent only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class showStar: MonoBehaviour
{
    public Image star1;
    public Image star2;
    public Image star3;
    public Sprite starIconBlack;
    public Sprite starIconRed;

    void OnEnable()
    {
        GameMessager.GameWinRateStarEvent += updateStar;
    }

    void OnDisable()
    {
        GameMessager.GameWinRateStarEvent -= updateStar;
    }

    /// <summary>
    /// For 2 stars, the first two images turn red and the third turns black; a value outside 0 to 3
    /// leaves every sprite as it was.
    /// </summary>
    private void updateStar(int stars)
    {
        switch(stars)
        {
            case 0:
                star1.sprite = starIconBlack;
                star2.sprite = starIconBlack;
                star3.sprite = starIconBlack;
                break;
            case 1:
                star1.sprite = starIconRed;
                star2.sprite = starIconBlack;
                star3.sprite = starIconBlack;
                break;
            case 2:
                star1.sprite = starIconRed;
                star2.sprite = starIconRed;
                star3.sprite = starIconBlack;
                break;
            case 3:
                star1.sprite = starIconRed;
                star2.sprite = starIconRed;
                star3.sprite = starIconRed;
                break;
            default:
                break;
        }       
    }
}
