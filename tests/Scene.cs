using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene {

	// A component on the player's object of that name.
	public static T Get<T> (string name) where T : Component {
		return Program.Find(name).GetComponent<T>();
	}
}
