using UnityEngine;

public class MenuPositionDeactivator : MonoBehaviour {
    /// <summary>
    /// Awake runs before any Start, so play never shows this object.
    /// </summary>
    void Awake() {
        gameObject.SetActive(false); // deactivates the 'ghost' menu in the level, keeps it in the editor
    }
}
