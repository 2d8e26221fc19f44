using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILoading : MonoBehaviour
{
    int sceneIndex = 2;

    public void Init(int buildIndex)
    {
        sceneIndex = buildIndex;
    }

    // Once shown, the scene loads after a short wait.
    void OnEnable()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(sceneIndex);
    }
}
