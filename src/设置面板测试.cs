/*
 * Opens and closes a settings panel, blocks the colour buttons and freezes time while the panel is
 * shown, and can return to StartScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class 设置面板测试 : MonoBehaviour
{
    public GameObject settingsPanel;
    public Button[] colorButtons;

    public void OpenSettings()
    {
        // When no panel is assigned, both methods do nothing, and the buttons are left as they
        // are.
        if (settingsPanel != null)
        {
            // 禁用所有颜色按钮
            foreach (Button btn in colorButtons)
            {
                btn.interactable = false;
            }

            settingsPanel.SetActive(true);
            // With timeScale at 0, FixedUpdate stops running, so the wall halts as well.
            Time.timeScale = 0f; // 暂停游戏
        }
    }

    public void CloseSettings()
    {
        if (settingsPanel != null)
        {
            // 启用所有颜色按钮
            foreach (Button btn in colorButtons)
            {
                btn.interactable = true;
            }

            settingsPanel.SetActive(false);
            Time.timeScale = 1f; // 继续游戏
        }
    }

        // 加载开始场景
    public void gotoStartScene()
    {
        Time.timeScale = 1f; // 必须恢复时间流动，否则开始场景也不会动
        SceneManager.LoadScene("StartScene");
    }

}
