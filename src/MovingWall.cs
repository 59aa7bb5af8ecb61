/*
 * Moves a wall along +x from a fixed start, speeding it up each physics step, and loads LoseScene
 * if it comes within one unit of where the player stood at Start. Each round shows a word and a
 * face colour, each drawn without repeats from its own five-entry pool. The game manager calls
 * ResetWall after every answer, and once the colour pool is empty its score picks WinScene (three
 * or more) or LoseScene.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.SceneManagement;
public class MovingWall : MonoBehaviour
{
    public float initialSpeed = 3f;
    public float acceleration = 0.8f;
    public float maxSpeed = 6f;
    public GameObject Player;
    public float initialDistance;

    /// <summary>
    /// Word and colour use separate random indices, so the text can name a different colour than
    /// the one it is painted in.
    /// </summary>
    public readonly Color[] allColors =
{
    Color.red,
    Color.yellow,
    Color.blue,
    Color.green,
    Color.magenta
};
    private readonly string[] allWords =
{
    "red",
    "yellow",
    "blue",
    "green",
    "purple"
};

    private float currentSpeed;
    /// <summary>
    /// Copy taken in Start so that ResetWall can undo any later change to the public acceleration
    /// field.
    /// </summary>
    private float startAcceleration;

    [Header("Wall Text")]
    public TextMeshPro wallText;
    public 游戏管理 gameManager;


    /// <summary>
    /// Captured once in Start, so later movement of Player does not move the point the wall closes
    /// on.
    /// </summary>
    private Vector3 playerPosition;
    public List<Color> availableColors;
    private List<string> availableWords;

    void Start()
    {
        // 记录 Player 的初始位置
        playerPosition = Player.transform.position;

        transform.position = Vector3.up;

        currentSpeed = initialSpeed;
        startAcceleration = acceleration;

        availableColors = new List<Color>(allColors);
        availableWords = new List<string>(allWords);
        SetRandomTextColor();
    }

    void FixedUpdate()
    {
        // 逐帧增加速度（加速度积分）
        currentSpeed = Mathf.Min(currentSpeed + acceleration * Time.fixedDeltaTime, maxSpeed);

        // 计算以当前速度前进的位移
        transform.Translate(Vector3.right * currentSpeed * Time.fixedDeltaTime);

        // 检测墙是否到达玩家（距离小于一定值）
        if (Vector3.Distance(transform.position, playerPosition) <= 1f)
        {
            SceneManager.LoadScene("LoseScene");
        }
    }

    // reset speed 
    public void ResetWall()
    {
        // 重置速度与加速度
        currentSpeed = initialSpeed;
        acceleration = startAcceleration;
        transform.position = Vector3.up;

        // 随机设置文字颜色
        SetRandomTextColor();
    }


    // 随机设置文字颜色
    private void SetRandomTextColor()
    {
        // Five colours give five rounds: Start draws the first, each ResetWall draws the next, and
        // the call after the fifth answer lands here and ends the game.
        if (availableColors == null || availableColors.Count == 0)
        {
            Debug.Log(gameManager.getScore());
            Debug.Log("🏆 所有颜色已完成！");
            if(gameManager.getScore() >= 3){
                // 已玩过了所有颜色 赢了
                SceneManager.LoadScene("WinScene");
            }else{
                // 没得3分
                SceneManager.LoadScene("LoseScene");
    
            }
            return;
        }

        // 随机获取颜色
        int colorIndex = UnityEngine.Random.Range(0, availableColors.Count);
        Color selectedColor = availableColors[colorIndex];
        availableColors.RemoveAt(colorIndex);

        // 随机获取文字
        int wordIndex = UnityEngine.Random.Range(0, availableWords.Count);
        string selectedWord = availableWords[wordIndex];
        availableWords.RemoveAt(wordIndex);

        if (wallText != null)
        {
            // 设置文字内容和颜色
            wallText.text = selectedWord;
            wallText.faceColor = selectedColor; // 改变文字颜色

            Debug.Log($"➡️ 当前颜色: {GetColorName(selectedColor)}，剩余: {availableColors.Count}");
        }
    }

    /// <summary>
    /// Only feeds the log line; colours other than the five presets yield the fallback string.
    /// </summary>
    private string GetColorName(Color color)
    {
        if (ColorsAreEqual(color, Color.red)) return "红色";
        if (ColorsAreEqual(color, Color.yellow)) return "黄色";
        if (ColorsAreEqual(color, Color.blue)) return "蓝色";
        if (ColorsAreEqual(color, Color.green)) return "绿色";
        if (ColorsAreEqual(color, Color.magenta)) return "品红（紫）";
        return "未知";
    }

    /// <summary>
    /// Compares RGB within 0.01 and ignores alpha.
    /// </summary>
    private bool ColorsAreEqual(Color a, Color b)
    {
        float epsilon = 0.01f;
        return Mathf.Abs(a.r - b.r) < epsilon &&
            Mathf.Abs(a.g - b.g) < epsilon &&
            Mathf.Abs(a.b - b.b) < epsilon;
    }

}
