using UnityEngine;

/// <summary>
/// Shows a unit's star level as that many star objects.
/// </summary>
public class StarBox : MonoBehaviour
{
    public GameObject[] Stars;

    public void SetStars(int count)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < count);
        }
    }
}
