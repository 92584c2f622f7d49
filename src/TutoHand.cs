using UnityEngine;
using UnityEngine.UI;

public class TutoHand : MonoBehaviour
{
	private bool isZero;

	public Image myImage;

	public Sprite[] HandSprites;

	private void OnEnable()
	{
		base.StartCoroutine("Do");
	}

	private void OnDisable()
	{
		base.StopCoroutine("Do");
	}

	private System.Collections.IEnumerator Do()
	{
		this.isZero = false;
		for (;;)
		{
			// isZero flips every frame of the loop, so the two sprites alternate, starting with
			// HandSprites[1].
			this.myImage.sprite = this.HandSprites[(!this.isZero) ? 1 : 0];
			this.isZero = !this.isZero;
			// Realtime wait keeps the blink going while Time.timeScale is zero.
			yield return new WaitForSecondsRealtime(0.05f);
		}
	}
}
