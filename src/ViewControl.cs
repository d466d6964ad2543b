/*
 * Keeps the orthographic main camera fitted to a game_W × game_H design area. It recalculates on
 * Start, on any screen size change checked each frame, and after every scene load, when it rebinds
 * to the new main camera.
 */
using UnityEngine;

public class ViewControl : MonoBehaviour
{
    public int game_H = 1920;
    public int game_W = 1080;
    private int prev_screen_H;
    private int prev_screen_W;
    private float gameAR;
    private Camera localCamera;

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        this.localCamera = Camera.main;
        this.gameAR = (float)this.game_H / this.game_W;
        this.change_camera_view();
    }

    private void Update()
    {
        if (this.prev_screen_H == Screen.height && this.prev_screen_W == Screen.width)
            return;
        this.change_camera_view();
    }

    private void OnLevelWasLoaded()
    {
        this.localCamera = Camera.main;
        this.change_camera_view();
    }

    private void change_camera_view()
    {
        this.prev_screen_H = Screen.height;
        this.prev_screen_W = Screen.width;
        float screenAR = (float)Screen.height / Screen.width;
        // Screens taller than the design ratio keep the full width by growing the height. A
        // 1080×2400 screen (ratio 2.22) gives 1080 × 2.22 = 2400 and a size of 12. A 1536×2048
        // screen (ratio 1.33) keeps 1920, giving 9.6, since the size is half the height divided by
        // 100.
        float view_H = screenAR <= this.gameAR ? this.game_H : this.game_W * screenAR;
        this.localCamera.orthographicSize = view_H / 2f / 100f;
    }
}
