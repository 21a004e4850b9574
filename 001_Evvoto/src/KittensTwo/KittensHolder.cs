using UnityEngine;
using System;
using System.Collections.Generic;

using System.Linq;

using Evvoto;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
public class KittensHolder : InjectedView
{
	public KittensHolder ()
	{
	}
     private Dictionary<string, BattleKittenView> _KittenViews {
         get; 
         set; }
    public Dictionary<string, BattleKittenView> KittenViews {
        get {
            // Created lazily, so KittenViews is never null.
            if (_KittenViews == null) {
                _KittenViews = new Dictionary<string, BattleKittenView> ();
            }
            return _KittenViews;
        }
        private set {_KittenViews = value; }
    }

    /// <summary>
    /// Only the BKM should call this function.
    /// 
    /// It attaches a battle kitten to this object because when battle kittens enter a battle scene through a menu,
    /// they are not placed in the scene by the BKM, they are instantiated from the outside and then later injected
    /// by the BKM during the startup phase of the battle.
    /// </summary>
    /// <param name="kv">Battle Kitten View</param>
    public void AddBattleKittenView(BattleKittenView kv, string theName) {
        BFDebug.AssertNotNull(kv);
        BFDebug.AssertNotNull(theName);
        BFDebug.Assert(!KittenViews.ContainsKey(theName));
        KittenViews[theName] = kv;
    }

    
    public BattleKittenView KittenWithId(string id) {
        // Throws KeyNotFoundException for an unknown id; check HasKittenViewWithID first.
        return KittenViews[id];
    }

    public bool HasPlayerKittens
    {
        get{
            foreach(string key in KittenViews.Keys)
            {
                // Player kittens are recognised only by this case-sensitive substring anywhere in
                // the id, trailing space included.
                if(key.Contains("Player Kitten "))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Only unregisters the views; their GameObjects are not destroyed.
    /// </summary>
    public void RemoveKittenViewsWithIds(List<string> ids) {
        foreach (string s in ids) {
            BFDebug.Assert(KittenViews.Keys.Contains(s));
            KittenViews.Remove(s);
        }
    }

    public bool HasKittenViewWithID(string id) {
        return KittenViews.ContainsKey(id);
    }

    public void RemovePlayerKittenViewsNotIn( List<string> listOfIds ){
        List<string> idsToDelete = new List<string>();

        foreach (string key in KittenViews.Keys)
        {
            if (key.Contains("Player Kitten ")) //only remove player kitten views
            {
                if (!listOfIds.Contains(key))
                {
                    idsToDelete.Add(key);
                }
            }
        }
        // Deletions are collected first because removing from a Dictionary while enumerating its
        // Keys throws InvalidOperationException.
        foreach (string idToDelete in idsToDelete)
        {
            // The view is read before removal so its GameObject can still be destroyed afterwards.
            BattleKittenView bk = KittenViews[idToDelete];
            KittenViews.Remove(idToDelete);
            GameObject.Destroy(bk.gameObject);
        }
    }
}
}
