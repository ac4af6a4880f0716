// Stand-in for the HOTween tweening library: moves a named property to a value over a duration, linearly, frame by frame.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { Linear }

	public class TweenParms {
		internal string property;
		internal object value;
		internal EaseType ease;

		public TweenParms Prop(string propertyName, object endValue) {
			property = propertyName;
			value = endValue;
			return this;
		}

		public TweenParms Ease(EaseType easeType) {
			ease = easeType;
			return this;
		}
	}

	public static class HOTween {
		internal class Tween {
			public object target;
			public MemberInfo member;
			public object from, to;
			public float duration, elapsed;
			public bool playing;
		}

		internal static readonly List<Tween> tweens = new List<Tween>();

		/// <summary>
		/// Returns nothing in this stub, unlike HOTween, which returns the tween it creates. Only
		/// float and Vector3 values can be tweened here, while HOTween also handles other types
		/// such as colours.
		/// </summary>
		public static void To(object target, float duration, TweenParms parms) {
			var flags = BindingFlags.Instance | BindingFlags.Public;
			MemberInfo member = (MemberInfo)target.GetType().GetField(parms.property, flags) ?? target.GetType().GetProperty(parms.property, flags);
			tweens.RemoveAll(t => t.target == target && t.member == member);
			tweens.Add(new Tween { target = target, member = member, from = Get(member, target), to = parms.value, duration = duration });
		}

		public static void Play() { foreach (var t in tweens) t.playing = true; }

		static object Get(MemberInfo m, object target) { return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target); }

		internal static void Update() {
			foreach (var t in tweens.ToArray()) {
				if (!t.playing) continue;
				t.elapsed += Time.deltaTime;
				float f = t.duration > 0 ? Mathf.Clamp01(t.elapsed / t.duration) : 1;
				object value = t.from is float ? Mathf.Lerp((float)t.from, (float)t.to, f) : (object)Vector3.Lerp((Vector3)t.from, (Vector3)t.to, f);
				if (t.member is FieldInfo) ((FieldInfo)t.member).SetValue(t.target, value);
				else ((PropertyInfo)t.member).SetValue(t.target, value);
				if (f >= 1) tweens.Remove(t);
			}
		}
	}
}
