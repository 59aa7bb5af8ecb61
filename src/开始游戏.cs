/*
 * Loads GameScene by name whenever gotoGameScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class 开始游戏 : MonoBehaviour
{
    // 加载游戏场景
    public void gotoGameScene()
    {
        SceneManager.LoadScene("GameScene");
    }
}
