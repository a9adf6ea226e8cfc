// Stands in for CameraFilterPack_Blur_GaussianBlur, a camera post effect of the Camera Filter Pack asset.
// A plain stand-in, not the real asset: it keeps its settings and draws nothing.
using UnityEngine;

public class CameraFilterPack_Blur_GaussianBlur : MonoBehaviour
{
    public float Size = 10f;
}
