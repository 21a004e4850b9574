/*
 * Declares battle camera control: setup, default, tornado and intro views, shaking, and mapping
 * world positions to viewport points.
 */
using UnityEngine;

namespace Evvoto.KittensTwo {

    public interface IBattleCam  {
        Vector3 Centre { get;set;}

        void Initiate();

        void SetToDefaultView(float moveDuration);
        void SetToTornadoView();
        void StartShake(float shakeAmount);
        void StartIntroCam();
        Vector2 GetViewportPoint(Vector3 pos);
        GameObject GameObject { get; }
    }
}
