/*
 * Declares a battle kitten's on-screen view: its position, original position, radius, facing
 * direction, show and hide, and its kitten and battle view.
 */
using UnityEngine;

namespace Evvoto.KittensTwo {

    public interface IBattleKittenView  {
        
        BattleView BattleView { get; }
        Vector3 Position { get; set; }
        Vector3 OriginalPos { get; }
        float RadiusOfKitten { get; }

        void Hide();
        void Show();


        IBattleKitten Kitten { get; }
        Vector3 FacingDirection { get; }
    }
}
