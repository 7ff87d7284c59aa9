/*
 * Applies a serialized sorting layer name and order to every Renderer on this object, at Awake and
 * on each inspector edit through OnValidate; ExecuteInEditMode makes Awake run in the editor too.
 * Each property setter stores its value first, then pushes it to all Renderers.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof (Renderer))]
public class SortingLayer : MonoBehaviour {

    [SerializeField]
    [SortingLayer]
    private string layerName = "Default";
    [SerializeField]
    private int orderInLayer;

    private Renderer _renderer;
	
    private void Awake() {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    private void OnValidate() {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName {
        get { return layerName; }
        set {
            layerName = value;
            foreach (Renderer r in GetComponents<Renderer>())
            {
                r.sortingLayerName = layerName;
            }
        }
    }

    public int OrderInLayer {
        get { return orderInLayer; }
        set {
            orderInLayer = value;
            foreach (Renderer r in GetComponents<Renderer>())
            {
                r.sortingOrder = orderInLayer;
            }
        }
    }
}

class SortingLayerAttribute : PropertyAttribute { }
