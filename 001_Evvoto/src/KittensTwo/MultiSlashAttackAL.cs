/*
 * Runs the multi-slash ultimate: after the base approach, EndMoveAndAttack starts the animation,
 * the claw trails and the MultiSlash coroutine. The public MultiSlashHit applies each slash and
 * counts it in HitTotal, and MultiSlash polls that count every frame, teleporting to a random
 * enemy after every third hit. After four groups of three hits, it gives each enemy struck a
 * closing hit, moves back and returns to idle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
public class MultiSlashAttackAL : MoveAndAttackAnimationLogic
{
    private int HitTotal { get; set; }
    private List<IBattleKitten> EnemiesHit { get; set; }

    protected override float TargetDistanceDecimal { get { return 1; } }

    protected override float MovingTime { get { return 0.6f; } }

    protected override float WaitingTime { get { return 0.55f; } }

    protected override float DashDustTime { get { return 0.6f; } }

    protected override float AttackRange { get { return 5; } }

    protected override void EndMoveAndAttack()
    {
        base.EndMoveAndAttack();

        // The counters are reset before the coroutine starts polling them.
        HitTotal = 0;
        EnemiesHit = new List<IBattleKitten>();
        Animator.CrossFade("Multi Slash", 0.15f);

        KittenView.SetExpression(ExpressionType.ANGRY);
        KittenView.StartTrail(TrailType.CLAW_RIGHT);
        KittenView.StartTrail(TrailType.CLAW_LEFT);
        StartCoroutine(MultiSlash());

        BattleView.HighlightKitten(KittenView);
        BattleView.DarkenStage(0.425f);
    }

    public void MultiSlashHit()
    {
        EnemyView.HitAnimationType = HitAnimationType.Default; 
        Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier);
        SoundPlayer.PlaySound(SoundIdentifier.ATTACK_HIT_SLASH);

        EnemyView.LookAt(transform.position);
        FXPool.PlayBasicHit(EnemyView);
        // Each distinct enemy is kept once, for the closing hits.
        if(!EnemiesHit.Contains(EnemyKitten))
        {
            EnemiesHit.Add(EnemyKitten);
        }

        HitTotal++;
    }

    private IEnumerator MultiSlash()
    {
        var allEnemies = Kitten.AllEnemies;

        const int hitCycleLimit = 3;
        const int hitPerCycleLimit = 3;
        int hitCycleCurrent = 0;
        float angle = KittenView.OriginalRot;

        // Ends when hitCycleCurrent reaches 4: the first group strikes the starting target and
        // three re-targets follow, 12 hits in all.
        while(hitCycleCurrent <= hitCycleLimit)
        {
            bool changeEnemy = (HitTotal == hitPerCycleLimit);
            if(changeEnemy)
            {
                HitTotal = 0;
                hitCycleCurrent++;

                if(hitCycleCurrent <= hitCycleLimit)
                {
                    // The integer Range excludes its upper bound, so any enemy can be picked,
                    // including the current one.
                    int randomEnemy = UnityEngine.Random.Range(0, allEnemies.Count);
                    EnemyView = ViewOfKitten(allEnemies[randomEnemy]);

                    // Turns 120 degrees plus or minus up to 30. Each step adds at most 150, so one
                    // subtraction keeps angle below 360 if it started below 360.
                    angle += (180 - 60) + UnityEngine.Random.Range(-30f, 30f);
                    if(angle >= 360)
                    {
                        angle -= 360;
                    }

                    KittenView.SnapToRotation(angle);

                    // Teleports to stand the enemy's radius plus AttackRange (5) back from the
                    // enemy along the new facing direction.
                    Vector3 pos = EnemyView.OriginalPos - KittenView.FacingDirection * (EnemyView.RadiusOfKitten + AttackRange);
                    transform.position = pos;
                }
            }

            yield return null;
        }

        foreach(var enemy in EnemiesHit)
        {
            var kitten = ViewOfKitten(enemy);
            if(kitten != null)
            {
                kitten.SetRotationTarget(kitten.OriginalRot);
                kitten.HitAnimationType = HitAnimationType.Default;

                // A closing attack with multiplier 0 and the third argument true, once for each
                // distinct enemy whose view is found.
                Kitten.DoPhysicalAttackTo(enemy, 0, true);
            }
        }

        KittenView.SnapToRotation(KittenView.OriginalRot);
        // Parks 15 units back from the enemy centre along the facing direction, in the Ready To
        // Pounce pose.
        transform.position = KittenView.EnemyCentre - KittenView.FacingDirection * 15;
        Animator.Play("Ready To Pounce");

        KittenView.EndTrail(TrailType.CLAW_RIGHT);
        KittenView.EndTrail(TrailType.CLAW_LEFT);

        BattleView.LightenStage(0.75f);
        StartCoroutine(ReturnToIdleDelay());
    }

    private IEnumerator ReturnToIdleDelay()
    {
        yield return new WaitForSeconds(0.55f);
        StartCoroutine(ReturnToIdle(0.47f));
    }
}
}
