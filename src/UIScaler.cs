/*
 * Sizes and places the UI elements once at Start as fractions of the screen size, with margins of
 * 2 percent of screen height.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour
{
    [Header("Main Screen")]
    public RectTransform score;
    public RectTransform quit;
    public RectTransform health;
    public RectTransform slider;
    public RectTransform handle;
    public RectTransform blueButton;
    public RectTransform orangeButton;
    public RectTransform purpleButton;
    [Header("Game Over Screen")]
    public RectTransform text;
    public RectTransform restart;
    public RectTransform end;
    public RectTransform logo;

    void Start()
    {
        int width = Screen.width;
        int height = Screen.height;

        score.sizeDelta = new Vector2(0.4f * width, 0.04f * height);
        // The margins use height on both axes, so they are equal in pixels; on a 1920 by 1080
        // screen this gives 21.6 and -21.6.
        score.anchoredPosition = new Vector2(0.02f * height, -0.02f * height);

        quit.sizeDelta = new Vector2(0.2f * width, 0.04f * height);
        quit.anchoredPosition = new Vector2(-0.02f * height, -0.02f * height);

        health.sizeDelta = new Vector2(0.08f * width, 0.28f * height);
        health.anchoredPosition = new Vector2(0.02f * height, 0f);

        slider.sizeDelta = new Vector2(0.35f * width, 0.05f * height);
        slider.anchoredPosition = new Vector2(0.02f * height, 0.02f * height);

        handle.sizeDelta = new Vector2(0.02345f * width, handle.sizeDelta.y);

        // Button sides use width on both axes, so the buttons stay square.
        blueButton.sizeDelta = new Vector2(0.1f * width, 0.1f * width);
        blueButton.anchoredPosition = new Vector2(-0.02f * height, 0.02f * height);

        orangeButton.sizeDelta = new Vector2(0.1f * width, 0.1f * width);
        // Buttons stack upward, each one button side plus 1 percent of height above the previous
        // one; on 1920 by 1080 that is 192 plus 10.8 pixels.
        orangeButton.anchoredPosition = new Vector2(-0.02f * height, 0.03f * height + 0.1f * width);

        purpleButton.sizeDelta = new Vector2(0.1f * width, 0.1f * width);
        purpleButton.anchoredPosition = new Vector2(-0.02f * height, 0.04f * height + 0.2f * width);

        text.sizeDelta = new Vector2(0.4f * width, 0.05f * height);

        restart.sizeDelta = new Vector2(0.35f * width, 0.05f * height);

        end.sizeDelta = new Vector2(0.35f * width, 0.05f * height);

        logo.sizeDelta = new Vector2(0.12f * width, 0.12f * width);
    }

    /// <summary>
    /// Resizing the window after Start does not rescale the UI.
    /// </summary>
    void Update()
    {

    }
}
