/*
 * Flips a hand image between two sprites every 0.05 unscaled seconds while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoHand : MonoBehaviour
{
	private bool isZero;

	public Image myImage;

	public Sprite[] HandSprites;

	private void OnEnable()
	{
		StartCoroutine("Do");
	}

	private void OnDisable()
	{
		StopCoroutine("Do");
	}

	private System.Collections.IEnumerator Do()
	{
		isZero = false;
		while (true)
		{
			// HandSprites[1] shows first, then [0], so the array needs at least two entries.
			myImage.sprite = HandSprites[(!isZero) ? 1 : 0];
			isZero = !isZero;
			yield return new WaitForSecondsRealtime(0.05f);
		}
	}
}
