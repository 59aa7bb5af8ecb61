/*
 * Checks the five colour buttons against the wall text's face colour and shows the score in a UI
 * Text. Each handler needs both the button's child label and the colour to match before it adds a
 * point, and then it always tells the wall to start its next round. The wall reads getScore at
 * that point to choose the end scene. A static Instance keeps the first copy, and later copies
 * destroy themselves in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class 游戏管理 : MonoBehaviour
{
    [Header("References")]
    public MovingWall wallController;
    public GameObject wallTextObject;

    public Button RedButton;
    public Button YellowButton;
    public Button BlueButton;
    public Button GreenButton;
    public Button PurpleButton;

    public Text scoreText;
    public int score = 0;
    // 墙上文字的 TextMeshPro 组件
    private TMPro.TextMeshPro wallText;
    // 单例属性
    public static 游戏管理 Instance { get; private set; }


    void Awake()
    {
        // 实现简单的单例模式
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Returning here skips the wallText lookup and the score reset for the discarded copy.
            Destroy(gameObject);
            return;
        }

        // 赋值 wallText 为 wallTextObject 的 TextMeshPro 组件
        if (wallTextObject != null)
        {
            // wallText stays unset when wallTextObject is not assigned, yet every handler reads
            // it.
            wallText = wallTextObject.GetComponent<TMPro.TextMeshPro>();
        }
        ResetScore();
    }


    public void OnRedButton()
    {
        // Takes the first legacy Text under the button; a label other than the expected character
        // never scores, even when the colour is right.
        string buttonText = RedButton.GetComponentInChildren<Text>().text;

        // 比较颜色
        bool colorMatches = ColorsAreEqual(wallText.faceColor, Color.red);

        if (buttonText == "红" && colorMatches)
        {
            // The point must be added before ResetWall, because ResetWall may end the game and
            // reads the score to choose WinScene.
            AddScore();
            wallController.ResetWall();            
        }
        else
        {
            // A wrong answer still moves on to the next colour, so that round is lost.
            wallController.ResetWall();
        }
    }

    public void OnYellowButton()
    {
        string buttonText = YellowButton.GetComponentInChildren<Text>().text;
        bool colorMatches = ColorsAreEqual(wallText.faceColor, Color.yellow);

        if (buttonText == "黄" && colorMatches)
        {
            AddScore();
            wallController.ResetWall();            
        }
        else
        {
            wallController.ResetWall();

        }
    }

    public void OnBlueButton()
    {
        string buttonText = BlueButton.GetComponentInChildren<Text>().text;
        bool colorMatches = ColorsAreEqual(wallText.faceColor, Color.blue);

        if (buttonText == "蓝" && colorMatches)
        {
            AddScore();
            wallController.ResetWall();            
        }
        else
        {
            wallController.ResetWall();

        }
    }

    public void OnGreenButton()
    {
        string buttonText = GreenButton.GetComponentInChildren<Text>().text;
        bool colorMatches = ColorsAreEqual(wallText.faceColor, Color.green);

        if (buttonText == "绿" && colorMatches)
        {
            AddScore();
            wallController.ResetWall();            
        }
        else
        {
            wallController.ResetWall();
        }
    }

    public void OnPurpleButton()
    {
        string buttonText = PurpleButton.GetComponentInChildren<Text>().text;
        bool colorMatches = ColorsAreEqual(wallText.faceColor, Color.magenta);

        if (buttonText == "紫" && colorMatches)
        {
            AddScore();
            wallController.ResetWall();            
        }
        else
        {
            wallController.ResetWall();

        }
    }

    /// <summary>
    /// Uses a wider tolerance than the wall's check (0.1) and includes alpha; a face colour set
    /// from an opaque preset matches its own button.
    /// </summary>
    private bool ColorsAreEqual(Color a, Color b)
    {
        float epsilon = 0.1f;
        return Mathf.Abs(a.r - b.r) < epsilon &&
            Mathf.Abs(a.g - b.g) < epsilon &&
            Mathf.Abs(a.b - b.b) < epsilon &&
            Mathf.Abs(a.a - b.a) < epsilon;
    }


    // PLUS SCORE
    public void AddScore()
    {
        score++;
        UpdateScoreUI();  // 更新 UI 显示
    }
    // return score
    public int getScore(){
        return score;
    }

    // reset score
    public void ResetScore()
    {
        score = 0;
        UpdateScoreUI();  // 刷新 UI
    }

    // CHANGE UI
    private void UpdateScoreUI()
    {
        if (scoreText != null)
        {
            scoreText.text = score.ToString();  // 仅数字
        }
    }
}
