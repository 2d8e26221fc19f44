/*
 * A screen tagged with its UIScreenType that shows or hides by switching its object on or off,
 * then runs an optional callback. isVisible reads the object's own flag, not its parents'.
 */
using System;
using UnityEngine;

public class UIScreen : MonoBehaviour
{
    public UIScreenType screenID;

    public bool isVisible
    {
        get { return gameObject.activeSelf; }
    }

    public void Show(Action callback)
    {
        gameObject.SetActive(true);
        if (callback != null)
        {
            callback();
        }
    }

    public void Hide(Action callback)
    {
        gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
}
