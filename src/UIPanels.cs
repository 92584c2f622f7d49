using DG.Tweening;
using UnityEngine;

/// <summary>
/// A popup panel, opened and closed by activating its GameObject.
/// </summary>
public class UIPanels : MonoBehaviour
{
    /// <summary>
    /// isAnimate pops the panel in from 90 percent scale; isSound plays the button sound.
    /// </summary>
    public void DoActive(bool isAnimate, bool isSound)
    {
        gameObject.SetActive(true);

        if (isAnimate)
        {
            transform.DOKill();
            transform.localScale = Vector3.one * 0.9f;
            transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).SetUpdate(true);
        }

        if (isSound)
            SoundManager.Instance.UI_Button();
    }

    public void DoDeactive()
    {
        gameObject.SetActive(false);
    }
}
