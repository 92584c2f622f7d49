using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage result banner: fades the win or the loss notice in, holds it and fades it out.
/// </summary>
public class NoticeBox : MonoBehaviour
{
    public Graphic SuccessNotice;
    public Graphic FailNotice;

    private void Awake()
    {
        SuccessNotice.gameObject.SetActive(false);
        FailNotice.gameObject.SetActive(false);
    }

    public void DoNotice(bool isSuccess, float fadeIn, float fadeOut, float delay)
    {
        Graphic notice = isSuccess ? SuccessNotice : FailNotice;
        SuccessNotice.gameObject.SetActive(isSuccess);
        FailNotice.gameObject.SetActive(!isSuccess);

        notice.DOKill();
        Color col = notice.color;
        col.a = 0f;
        notice.color = col;

        notice.DOFade(1f, fadeIn).OnComplete(() => {
            notice.DOFade(0f, fadeOut).SetDelay(delay).OnComplete(() => { notice.gameObject.SetActive(false); });
        });
    }
}
