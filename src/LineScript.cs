/*
 * Wraps the required LineRenderer, cached on first use. SetLine draws a two-point segment on a
 * named sorting layer, and SetLayerName changes only the layer.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineScript : MonoBehaviour {
    private LineRenderer _LineRenderer {
        get {
            if (m_LineRenderer == null) {
                m_LineRenderer = GetComponent<LineRenderer>();
            }
            return m_LineRenderer;
        }
    }
    private LineRenderer m_LineRenderer;

    //ラインのセット
    public void SetLine(Vector3 pos1, Vector3 pos2, string layerName) {
        // The vertex count is set to 2 first so that indices 0 and 1 exist for SetPosition.
        this._LineRenderer.SetVertexCount(2);
        this._LineRenderer.SetPosition(0, pos1);
        this._LineRenderer.SetPosition(1, pos2);
        this._LineRenderer.sortingLayerName = layerName;
    }

    public void SetLayerName(string layerName) {
        this._LineRenderer.sortingLayerName = layerName;
    }
}
