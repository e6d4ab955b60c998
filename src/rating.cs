/*
 * Rates the current score from one to three stars against a per-level threshold loaded from
 * resources.
 */
using UnityEngine;

public class rating {
	public int rateStars(string fileName) {
        int score = DataController.Instance.GamePnlScore;
        levelRatingInfo _levelRatingInfo = Resources.Load<levelRatingInfo>("MyLevelRatingInfo");
        int thirdRating = _levelRatingInfo.myData.Find(s => s.levelNumber == fileName).level3Rating;
        int stars;
        // With a threshold of 20, scores up to 20 give 3 stars, 21–25 give 2, and higher scores
        // give 1.
        if (score <= thirdRating)
        {
            stars = 3;
        }
        else if (score <= thirdRating+5)
        {
            stars = 2;
        }
        else {
            stars = 1;
        }
        return stars;
    }
}
