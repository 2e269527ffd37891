/*
 * Rotates the object about its local Z axis by roZ degrees every frame while enabled, with no
 * frame-time scaling.
 */
using UnityEngine;

public class Autogyration : MonoBehaviour
{
    private float _roz;
    public float roZ = 0.3f;

    void Start()
    {
    }


    /// <summary>
    /// _roz is copied from roZ only in OnEnable, so editing roZ while enabled takes effect after
    /// the next disable/enable.
    /// </summary>
    void Update()
    {
        if (_roz != 0)
            transform.localRotation *=
                Quaternion.Euler(0, 0, _roz);
    }

    private void OnEnable()
    {
        _roz = roZ;
    }

    private void OnDisable()
    {
        _roz = 0;
    }
}
