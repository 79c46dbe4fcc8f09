// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// coroutines). It is not Unity: it holds only the members that the scripts in src/ call, and EngineHost
// runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool bDestroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = ReferenceEquals(a, null) || a.bDestroyed;
			bool bNullB = ReferenceEquals(b, null) || b.bDestroyed;
			return bNullA || bNullB ? bNullA == bNullB : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// Clones a GameObject: each component gets its public fields, serializable classes and arrays
		// copied deep, references to other objects kept; then Awake runs on each clone component.
		public static Object Instantiate(Object original)
		{
			GameObject goOriginal = (GameObject)original;
			GameObject goClone = new GameObject(goOriginal.name + "(Clone)");
			goClone.tag = goOriginal.tag;
			foreach (Component gc in goOriginal.C_Components)
			{
				goClone.Attach((Component)CopyFields(gc), false);
			}
			foreach (Component gc in goClone.C_Components.ToArray())
			{
				EngineHost.Awake(gc);
			}
			return goClone;
		}

		static object CopyValue(object value)
		{
			Array arr = value as Array;
			if (arr != null)
			{
				Array arrCopy = (Array)arr.Clone();
				for (int i = 0; i < arr.Length; i++) arrCopy.SetValue(CopyValue(arr.GetValue(i)), i);
				return arrCopy;
			}
			if (value == null || value is Object || value is string || !value.GetType().IsDefined(typeof(SerializableAttribute), false) || value.GetType().IsValueType)
			{
				return value;
			}
			return CopyFields(value);
		}

		// A new object of the same type with each public field copied by CopyValue.
		static object CopyFields(object original)
		{
			object copy = Activator.CreateInstance(original.GetType());
			foreach (FieldInfo field in original.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				field.SetValue(copy, CopyValue(field.GetValue(original)));
			}
			return copy;
		}

		// Runs OnDestroy; the object gets no more calls. A GameObject takes its components with it.
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Component gc in go.C_Components.ToArray()) Destroy(gc);
				EngineHost.C_Scene.Remove(go);
			}
			else
			{
				Component gc = (Component)obj;
				if (!gc.gameObject.bPrefab) EngineHost.Send(gc, "OnDestroy");
				gc.gameObject.C_Components.Remove(gc);
			}
			obj.bDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null) go = ((Component)target).gameObject;
			go.bKeep = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> C_Components = new List<Component>();
		internal bool bPrefab;
		internal bool bKeep;

		public string tag { get; set; }

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool bPrefab)
		{
			this.name = name;
			this.tag = "Untagged";
			this.bPrefab = bPrefab;
			if (!bPrefab) EngineHost.C_Scene.Add(this);
		}

		// Awake runs at once on a scene object, or when the scene has loaded (EngineHost.LoadScene).
		public T AddComponent<T>() where T : Component, new()
		{
			T gc = new T();
			Attach(gc, true);
			return gc;
		}

		internal void Attach(Component gc, bool bAwake)
		{
			gc.gameObject = this;
			C_Components.Add(gc);
			if (bAwake && !bPrefab) EngineHost.Awake(gc);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component gc in C_Components)
			{
				if (gc is T) return (T)gc;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.C_Scene.Find(go => go.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.C_Scene.Find(go => go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal List<KeyValuePair<string, double>> C_Invokes = new List<KeyValuePair<string, double>>();
		internal List<Coroutine> C_Coroutines = new List<Coroutine>();
		internal bool bStarted;

		public void Invoke(string methodName, float time)
		{
			C_Invokes.Add(new KeyValuePair<string, double>(methodName, EngineHost.dTime + time));
		}

		public void CancelInvoke(string methodName)
		{
			C_Invokes.RemoveAll(pair => pair.Key == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Begin((IEnumerator)EngineHost.Send(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in C_Coroutines.FindAll(co => co.strName == methodName)) co.bDone = true;
			C_Coroutines.RemoveAll(co => co.bDone);
		}

		Coroutine Begin(IEnumerator routine, string strName)
		{
			Coroutine co = new Coroutine(routine, strName);
			C_Coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	// A running coroutine: it runs up to its first yield at once, then one step a frame when its wait is over.
	public class Coroutine
	{
		internal IEnumerator routine;
		internal string strName;
		internal bool bDone;
		object oWait;
		int iFrame;
		double dUntil;

		internal Coroutine(IEnumerator routine, string strName)
		{
			this.routine = routine;
			this.strName = strName;
		}

		internal void Step()
		{
			try
			{
				bDone = routine == null || !routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log("Exception in coroutine: " + e);
				bDone = true;
			}
			if (bDone) return;
			oWait = routine.Current;
			iFrame = EngineHost.iFrameCount;
			WaitForSeconds wait = oWait as WaitForSeconds;
			if (wait != null) dUntil = EngineHost.dTime + wait.fSeconds;
		}

		internal bool Ready()
		{
			if (EngineHost.iFrameCount <= iFrame) return false;
			if (oWait is WaitForSeconds) return dUntil <= EngineHost.dTime + EngineHost.dEpsilon;
			Coroutine co = oWait as Coroutine;
			return co == null || co.bDone;
		}
	}

	public class WaitForSeconds
	{
		internal float fSeconds;

		public WaitForSeconds(float seconds)
		{
			fSeconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
