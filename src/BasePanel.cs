using UnityEngine;

/// <summary>
/// Base panel.
/// 每隔panel上的基类控制每个panel的Showing方法、Closing方法，分别用于执行进入Panel和离开Panel时的方法。Panel的Showing方法、
/// Closing方法在各自对应的类中实现。
/// </summary>
public class BasePanel : MonoBehaviour {

    /// <summary>
    /// Raises the panel showing event.
    /// Showing方法
    /// </summary>
    public virtual void OnPanelShowing()
    {
        // Alpha 1 with interaction on is the "shown" state that isShowing checks; every panel
        // needs a CanvasGroup on the same object.
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
	GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    /// <summary>
    /// Raises the panel closing event.
    /// Closing方法
    /// </summary>
    public virtual void OnPanelClosing()
    {
        // Hidden panels stay active, so their OnEnable subscriptions keep receiving events while
        // invisible.
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// 点击回退时做什么
    /// 默认相当于点击关闭Panel
    /// </summary>
    public virtual void WhenClickEscape()
    {
        // Subclasses override this to do more than close on the back key.
        OnPanelClosing();
    }
    
    /// <summary>
    /// Determines whether this instance is showing.
    /// Check当前Panel是否已开启
    /// </summary>
    /// <returns><c>true</c> if this instance is showing; otherwise, <c>false</c>.</returns>
    public bool isShowing(){
        // Exact comparison to 1, so a panel caught mid-fade by a tween counts as not showing.
        if(GetComponent<CanvasGroup>().alpha == 1){
            return true;
        }
        return false;
    }
}
