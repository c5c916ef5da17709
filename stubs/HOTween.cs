// A small working replacement for the HOTween tween library: tweens change a named property or
// field linearly over game time, advanced each frame by the object that HOTween.Init makes.
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core {
	public static class TweenDelegate {
		public delegate void TweenCallback ();
	}
}

namespace Holoville.HOTween {

	public class HOTween : MonoBehaviour {
		internal static HOTween instance;
		internal List<Tweener> tweens = new List<Tweener>();

		/// <summary>
		/// The two last arguments are ignored here, while HOTween uses them to rename its instance
		/// with the tween count and to switch on its overwrite manager.
		/// </summary>
		public static void Init (bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) {
			if (instance != null && !instance.gameObject.destroyed) return;
			instance = new GameObject("HOTween").AddComponent<HOTween>();
			if (permanentInstance) DontDestroyOnLoad(instance.gameObject);
		}

		public static Tweener To (object target, float duration, string propName, object endValue) {
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To (object target, float duration, TweenParms parms) {
			Tweener tween = new Tweener(target, duration, parms);
			tween.Play();
			return tween;
		}

		void Update () {
			foreach (Tweener tween in tweens.ToList()) {
				tween.elapsed += Time.deltaTime;
				tween.Goto(tween.elapsed);
				if (tween.done) tweens.Remove(tween);
			}
		}
	}

	public class TweenParms {
		internal string propName;
		internal object endValue;
		internal TweenDelegate.TweenCallback onStepComplete;

		public TweenParms Prop (string propName, object endValue) {
			this.propName = propName;
			this.endValue = endValue;
			return this;
		}

		public TweenParms OnStepComplete (TweenDelegate.TweenCallback function) {
			onStepComplete = function;
			return this;
		}
	}

	public class Tweener {
		internal float duration, elapsed;
		internal bool done;
		object target, startValue;
		TweenParms parms;

		internal Tweener (object target, float duration, TweenParms parms) {
			this.target = target;
			this.duration = duration;
			this.parms = parms;
		}

		public void Play () { HOTween.instance.tweens.Add(this); }

		// Sets the value as it stands t seconds after the tween started.
		internal virtual void Goto (float t) {
			if (done) return;
			PropertyInfo property = target.GetType().GetProperty(parms.propName);
			FieldInfo field = target.GetType().GetField(parms.propName);
			if (startValue == null) startValue = property != null ? property.GetValue(target) : field.GetValue(target);
			float k = Math.Min(t / duration, 1f);
			object value = Lerp(startValue, parms.endValue, k);
			if (property != null) property.SetValue(target, value);
			else field.SetValue(target, value);
			if (k < 1f) return;
			done = true;
			parms.onStepComplete?.Invoke();
		}

		// A float, or each float field of a value such as a Color.
		static object Lerp (object from, object to, float k) {
			// Only a float, or a struct whose public fields are all floats, can be tweened here;
			// HOTween's own plugins also cover types such as int and string.
			if (from is float) return (float)from + ((float)to - (float)from) * k;
			object value = Activator.CreateInstance(from.GetType());
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				f.SetValue(value, Lerp(f.GetValue(from), f.GetValue(to), k));
			}
			return value;
		}
	}

	public class Sequence : Tweener {
		List<Tweener> items = new List<Tweener>();

		public Sequence () : base(null, 0f, null) { }

		// Places the tween after the ones before it; it plays with the sequence.
		public void Append (Tweener tween) {
			HOTween.instance.tweens.Remove(tween);
			items.Add(tween);
			duration += tween.duration;
		}

		internal override void Goto (float t) {
			float start = 0f;
			foreach (Tweener item in items) {
				if (t > start) item.Goto(t - start);
				start += item.duration;
			}
			done = t >= duration;
		}
	}
}
