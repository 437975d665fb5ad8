using UnityEngine;

/// <summary>
/// Computes a logical resolution 720 wide, or exactly 1080 tall when 720 wide would give a height
/// under 1080. It is recomputed lazily on property reads, and only when the screen size changes.
/// </summary>
public class LogicScreen
{
    static private int _width;
    static private int _height;
    static private int oldW;
    static private int oldH;

    static public int width
    {
        get
        {
            Update();
            return _width;
        }
    }

    static public int height
    {
        get
        {
            Update();
            return _height;
        }
    }

    static public void Update()
    {
        if (Screen.width != oldW || Screen.height != oldH)
        {
            // Resize
            _width = 720;
            // Example: 1080x1920 gives 720x1280. 1920x1080 gives a height of 405, which is below
            // 1080, so the result becomes 1920x1080.
            _height = Mathf.CeilToInt((float)Screen.height * _width / Screen.width);
            if (_height < 1080)
            {
                _height = 1080;
                // Here the width grows past 720 to keep the real aspect at a height of 1080.
                _width  = Mathf.CeilToInt((float)Screen.width * _height / Screen.height);
            }


            oldW = Screen.width;
            oldH = Screen.height;
        }
    }
}
