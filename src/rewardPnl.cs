/*
 * Reward panel that opens on DoubleRewardEvent and closes when WatchVideoGetRewardBtn reports a
 * finished reward video.
 */
using UnityEngine;

public class rewardPnl : BasePanel
{
    void OnEnable()
    {
        //添加监听

        GameMessager.DoubleRewardEvent += OnPanelShowing;
        //领取奖励视频播完
        WatchVideoGetRewardBtn.FinishVideoEvent += OnPanelClosing;
    }

    void OnDisable()
    {
        //移除监听

        GameMessager.DoubleRewardEvent -= OnPanelShowing;
        //领取奖励视频播完
        WatchVideoGetRewardBtn.FinishVideoEvent -= OnPanelClosing;
    }
}
