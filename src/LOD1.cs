/*
 * Shows or hides all child renderers and box colliders of this object, checking once per
 * updateInterval how far it is from the main camera. It changes state only when that distance
 * crosses distanceLOD1.
 */
using UnityEngine;

public class LOD1 : MonoBehaviour
{
    Transform thisTransform;
    public float distanceLOD1 = 500f;
    public float updateInterval = 1f;
    public bool render_on = true;

    void Awake()
    {
        thisTransform = transform;
        // to prevent all objects calling CheckLOD() on the same frame
        float random = Random.Range(0f, updateInterval);
        InvokeRepeating("CheckLOD", random, updateInterval);
    }

    void CheckLOD()
    {
        float distance = Vector3.Distance(thisTransform.position, Camera.main.transform.position);

        // render_on holds the current state, so the component loops run only when the state
        // changes.
        if ((distance < distanceLOD1) && (render_on == false))
        {
			// Passing true also finds components on inactive children when re-enabling.
			Renderer[] all = gameObject.GetComponentsInChildren<Renderer>(true);
			foreach (Renderer t in all) {
					t.renderer.enabled = true;
			}

			BoxCollider[] all2 = gameObject.GetComponentsInChildren<BoxCollider>(true);
			foreach (BoxCollider t in all2) {
					t.active = true;
			}

            render_on = true;
        }
        else if ((distance >= distanceLOD1) && (render_on == true))
        {
            render_on = false;
			Renderer[] all = gameObject.GetComponentsInChildren<Renderer>();
			foreach (Renderer t in all) {
					t.renderer.enabled = false;
			}

			BoxCollider[] all2 = gameObject.GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider t in all2) {
					t.active = false;
			}
        }
    }
}
