/*
 * Activates only the category at the given index; an index out of range hides them all.
 */
using UnityEngine;

public class UIStore : MonoBehaviour
{
    public GameObject[] categories;

    public void GotoCategory(int index)
    {
        for (int i = 0; i < categories.Length; i++)
        {
            categories[i].SetActive(i == index);
        }
    }
}
