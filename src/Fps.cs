/*
 * Measures the frame rate over half-second windows while counting is on, timing with
 * realtimeSinceStartup so Time.timeScale does not affect the result.
 */
using UnityEngine;

/// <summary>
/// Frame-rate counter: while started, curFps is refreshed every half second.
/// </summary>
public class Fps : MonoBehaviour
{
    private const float UPDATE_INTERVAL = 0.5f;

    public static Fps self;
    /// <summary>
    /// Static, so one switch governs counting for the whole game.
    /// </summary>
    public static bool isStartFps = false;

    public float curFps;

    private float m_fLastTime;
    private int m_iFrames;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Clears self only if it still points at this instance, so destroying an older counter does
    /// not unset a newer one.
    /// </summary>
    void OnDestroy()
    {
        if (self == this)
        {
            self = null;
        }
    }

    public void StartFps()
    {
        isStartFps = true;
        // Restarts the window from now so frames before the start are not counted.
        m_iFrames = 0;
        m_fLastTime = Time.realtimeSinceStartup;
    }

    public void EndFps()
    {
        // curFps keeps its last value after counting stops.
        isStartFps = false;
    }

    void Update()
    {
        if (!isStartFps)
        {
            return;
        }
        m_iFrames++;
        float fNow = Time.realtimeSinceStartup;
        if (fNow - m_fLastTime >= UPDATE_INTERVAL)
        {
            // Frames divided by elapsed seconds, e.g. 30 frames over 0.5 s gives 60; the window
            // then restarts at this frame.
            curFps = m_iFrames / (fNow - m_fLastTime);
            m_iFrames = 0;
            m_fLastTime = fNow;
        }
    }
}
