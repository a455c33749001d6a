/*
 * Each frame, moves this object to pos1 and lifts it by 1.5 times the pos1-to-pos2 distance, so
 * both must be set before Update runs.
 */
using UnityEngine;

public class averagePos : MonoBehaviour
{
    private Transform m_Transform1;
    private Transform m_Transform2;
    public Transform pos1
    {
        set
        {
            m_Transform1 = value;
        }
        get
        {
            return m_Transform1;
        }
    }
    public Transform pos2
    {
        set
        {
            m_Transform2 = value;
        }
        get
        {
            return m_Transform2;
        }
    }
    void Start()
    {

    }
    void Update()
    {
        float distance = Vector3.Distance(m_Transform1.position, m_Transform2.position);
        transform.position = m_Transform1.position;
        // Translate defaults to Space.Self, so the lift follows this object's own up axis; points
        // 2 apart give 3 units.
        transform.Translate(Vector3.up * 1.5f * distance);
    }
}
