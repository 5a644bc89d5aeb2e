using UnityEngine;
using System.Collections.Generic;

public class TimeCycle {
    public Color color;
    public float intensity;
    public int duration;
}

public class LightControl : MonoBehaviour {
	private Camera2DFollow cam;
	private Vector3 posOffset = new Vector3(0, 3, 0);
	private Light lighting;

    private List<TimeCycle> dayCycle;
    private int listIndex;
    // Current cycle and next cycle to transition to
    private TimeCycle current, next;

    // Delay to update lighting, cycle time will be decreased by this amount as well
    private float refreshTimer;
    public float refreshDelay = 10.0f;
    private float cycleTimer;

    private Dictionary<string, TimeCycle> time = new Dictionary<string, TimeCycle>() {
        { "dawn",       new TimeCycle() { color=new Color(0.99f, 0.95f, 0.83f), intensity=0.6f, duration=300 } },
        { "day",    new TimeCycle() { color=Color.white,                    intensity=1.3f, duration=900 } },
        { "midday", new TimeCycle() { color=new Color(0.82f, 0.78f, 0.72f), intensity=1.0f, duration=900 } },
        { "dusk",       new TimeCycle() { color=new Color(1.0f, 0.81f, 0.81f),  intensity=0.6f, duration=300 } },
        { "night",      new TimeCycle() { color=new Color(0.77f, 0.8f, 1.0f),   intensity=0.5f, duration=1200 } }
    };

    public void SetPos(Vector3 newPos) {
        transform.position = posOffset + newPos;
    }

    private void Awake() {
        lighting = GetComponentInChildren<Light>();

        dayCycle = new List<TimeCycle>() { time["dawn"], time["day"], time["midday"], time["dusk"], time["night"] };
        // Starts at dawn with no blending toward day.
        UpdateCycle(listIndex);
        SetLight(current, next, 0);

        refreshTimer = refreshDelay;
    }

    private void Update() {
        // refresh delay can stop the cycleTimer from decreasing immediately after a transition
        refreshTimer -= Time.deltaTime;
        if (refreshTimer > 0) {
            return;
        }

        // Check to stop decreasing if the cycle has ended
        if (cycleTimer <= 0) {
            UpdateCycle(listIndex);
        } else {
            cycleTimer -= refreshDelay;
        }

        // Absolute value turns the remaining time into percent progress
        SetLight(current, next, Mathf.Abs((cycleTimer / current.duration) - 1));

        refreshTimer = refreshDelay;
    }

    /// <summary>
    /// listIndex always points one past current and wraps through 0 here, so night leads back to
    /// dawn.
    /// </summary>
    private void UpdateCycle(int i) {
        // Loop back day cycle
        if (i >= dayCycle.Count) {
            i = 0;
        }

        // Integrate day cycle to use as an endless loop
        int n = i + 1;
        if (n >= dayCycle.Count) {
            n = 0;
        }

        current = dayCycle[i];
        next = dayCycle[n];

        listIndex = i + 1;
        cycleTimer = current.duration;
    }

    private void SetLight(TimeCycle start, TimeCycle end, float fraction) {
        lighting.intensity = Mathf.Lerp(start.intensity, end.intensity, fraction);
        lighting.color = Color.Lerp(start.color, end.color, fraction);
    }
}
