using UnityEngine;

public class Sensor_Bandit : MonoBehaviour {

    private int m_ColCount = 0;
    private float m_DisableTimer;

    private void OnEnable()
    {
        m_ColCount = 0;
    }

    public bool State()
    {
        // While a Disable duration is running, the sensor reports no contact even with colliders
        // overlapping.
        if (m_DisableTimer > 0.0f)
            return false;
        return m_ColCount>0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Every trigger overlap is counted, whatever its tag.
        m_ColCount++;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        m_ColCount--;
    }

    void Update()
    {
        // Disable sensor
        m_DisableTimer -= Time.deltaTime;
    }

    // Disable is used to disable the sensor for a duration after an event.
    // Example is disabling the AttackSensor ahead of if the Bandit was waiting behind a platform.
    public void Disable(float duration)
    {
        m_DisableTimer = duration;
    }

}
