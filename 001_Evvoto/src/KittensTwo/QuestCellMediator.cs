/*
 * Mediator for quest cells with no behaviour of its own.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class QuestCellMediator : EventMediator
    {

    }

}
