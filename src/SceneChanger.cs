/*
 * Loads the scene at build index 0 when ChangeToScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    public void ChangeToScene()
    {
        SceneManager.LoadScene(0);
    }
}
