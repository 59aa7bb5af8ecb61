/*
 * Closes the running application when quitGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class 退出游戏 : MonoBehaviour
{
    // 退出游戏
    public void quitGame()
    {
        // 在Unity编辑器中测试时，此方法可能不会关闭编辑器
        // 退出游戏
        Application.Quit();
    }
}
