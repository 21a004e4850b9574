using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Base of the effects run over a set of meshes (blink, flash, glow). Run keeps the meshes;
	/// each effect starts its own routine on them and removes itself when done.
	/// </summary>
	public abstract class MeshFX : MonoBehaviour
	{
		protected List<MeshDefinition> MeshDefinitions { get; private set; }

		public virtual void Run(List<MeshDefinition> meshDefinitions, int count)
		{
			MeshDefinitions = meshDefinitions;
		}

		public virtual void Run(MeshDefinition meshDefinition, int count)
		{
			MeshDefinitions = new List<MeshDefinition> { meshDefinition };
		}
	}
}
