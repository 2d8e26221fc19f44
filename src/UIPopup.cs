/*
 * Fills a popup's title, description and up to three buttons from label–action pairs, then shows
 * it; the second Show also slides it in from one side. Every call clears all button listeners
 * before adding new ones, so no action from an earlier popup remains. Dismiss only deactivates the
 * popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup : MonoBehaviour
{
    public Text txt_Title;
    public Text txt_Description;
    public Button[] buttons;

    public void Show(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        gameObject.SetActive(true);
        txt_Title.text = title;
        txt_Description.text = description;
        // As many buttons as the type names, each labelled with its pair's key and running only
        // that pair's action.
        for (int i = 0; i < buttons.Length; i++)
        {
            // The shown count is the smaller of type + 1 and the pair count: TwoButtonPopup with
            // three pairs shows buttons 0 and 1.
            bool shown = i <= (int)type && i < buttonparams.Length;
            buttons[i].gameObject.SetActive(shown);
            buttons[i].onClick.RemoveAllListeners();
            if (shown)
            {
                buttons[i].GetComponentInChildren<Text>().text = buttonparams[i].Key;
                buttons[i].onClick.AddListener(buttonparams[i].Value);
            }
        }
    }

    public void Show(PopupInEffects effect, UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        Show(type, title, description, buttonparams);
        // Stopping first restarts the slide if Show is called while one is still running.
        StopAllCoroutines();
        StartCoroutine(ComeIn(effect));
    }

    // The panel slides in from that side to the centre.
    IEnumerator ComeIn(PopupInEffects effect)
    {
        Vector3 side = effect == PopupInEffects.Left ? new Vector3(-1000, 0, 0) : effect == PopupInEffects.Right ? new Vector3(1000, 0, 0)
            : effect == PopupInEffects.Top ? new Vector3(0, 1000, 0) : new Vector3(0, -1000, 0);
        // t falls from 1 to 0 at four per second, about a quarter of a second: 13 steps with 0.02
        // s frames.
        for (float t = 1; t > 0; t -= Time.deltaTime * 4)
        {
            transform.localPosition = side * t;
            yield return null;
        }
        transform.localPosition = Vector3.zero;
    }

    public void Dismiss()
    {
        gameObject.SetActive(false);
    }
}
