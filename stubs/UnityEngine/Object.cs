// Stand-in for UnityEngine (Unity engine): Object (null semantics, Destroy, DontDestroyOnLoad, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        string mName;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null ? c.gameObject.name : mName;
            }
            set
            {
                Component c = this as Component;
                if (c != null)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    mName = value;
                }
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// This is reference equality only, so a destroyed object's Equals(null) gives false here,
        /// whereas Unity's Equals uses the same null test as ==, so there it gives true.
        /// </summary>
        public override bool Equals(object aOther)
        {
            return base.Equals(aOther);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.mDestroyed;
            bool bNull = (object)b == null || b.mDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object aObject)
        {
            return aObject != null;
        }

        public static void Destroy(GameObject aObject)
        {
            Engine.sDestroyQueue.Add(aObject);
        }

        // An object that is no GameObject (a texture or sprite made at run time): null from then on.
        public static void Destroy(Object aObject)
        {
            // Unity delays the destruction until after the current Update loop, but here the
            // object compares equal to null at once, and a component flagged this way stays in its
            // GameObject's component list.
            if ((object)aObject != null)
            {
                aObject.mDestroyed = true;
            }
        }

        public static void DestroyImmediate(GameObject aObject)
        {
            Engine.DestroyObject(aObject);
        }

        public static void DontDestroyOnLoad(GameObject aTarget)
        {
            aTarget.MoveToScene(Engine.sDontDestroyScene);
        }

        public static T Instantiate<T>(T aOriginal) where T : Object
        {
            return Instantiate(aOriginal, null);
        }

        public static T Instantiate<T>(T aOriginal, Transform aParent) where T : Object
        {
            // Only a GameObject can be cloned here, and a component throws InvalidCastException,
            // whereas Unity clones the component's whole GameObject and returns the matching
            // component of the copy.
            GameObject source = (GameObject)(Object)aOriginal;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneObject(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null)
                {
                    CopyComponent(from, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            if (aParent == null)
            {
                copy.MoveToScene(Engine.CreationScene());
            }
            else
            {
                copy.transform.mParent = aParent;
                aParent.mChildren.Add(copy.transform);
            }
            if (copy.activeInHierarchy)
            {
                Engine.Activate(copy, true);
            }
            return (T)(Object)copy;
        }

        static GameObject CloneObject(GameObject aSource, Dictionary<Object, Object> aMap)
        {
            GameObject copy = new GameObject(aSource.name, null, aSource.transform is RectTransform);
            copy.tag = aSource.tag;
            copy.layer = aSource.layer;
            copy.mActiveSelf = aSource.mActiveSelf;
            aMap[aSource] = copy;
            aMap[aSource.transform] = copy.transform;
            foreach (Component c in aSource.mComponents)
            {
                if (!(c is Transform))
                {
                    aMap[c] = copy.AddComponentInternal(c.GetType());
                }
            }
            foreach (Transform child in aSource.transform.mChildren)
            {
                GameObject childCopy = CloneObject(child.gameObject, aMap);
                childCopy.transform.mParent = copy.transform;
                copy.transform.mChildren.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyComponent(Component aFrom, Component aTo, Dictionary<Object, Object> aMap)
        {
            Transform ft = aFrom as Transform;
            if (ft != null)
            {
                ((Transform)aTo).CopyLocal(ft);
                return;
            }
            Behaviour fb = aFrom as Behaviour;
            if (fb != null)
            {
                ((Behaviour)aTo).mEnabled = fb.mEnabled;
            }
            CopyFields(aFrom, aTo, aMap);
        }

        static Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] SerializedFields(Type aType)
        {
            FieldInfo[] fields;
            if (sFields.TryGetValue(aType, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = aType; !t.IsAssignableFrom(typeof(MonoBehaviour)); t = t.BaseType)
            {
                bool standIn = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (!f.IsLiteral && !f.IsNotSerialized && (standIn || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            sFields[aType] = fields;
            return fields;
        }

        static bool IsStandIn(Type aType)
        {
            return aType.Namespace != null && aType.Namespace.StartsWith("UnityEngine");
        }

        static void CopyFields(object aFrom, object aTo, Dictionary<Object, Object> aMap)
        {
            foreach (FieldInfo f in SerializedFields(aFrom.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(aFrom), aMap, out value))
                {
                    f.SetValue(aTo, value);
                }
            }
        }

        static bool TryCopy(object aValue, Dictionary<Object, Object> aMap, out object aCopy)
        {
            aCopy = aValue;
            if (aValue == null || aValue is string)
            {
                return true;
            }
            Type t = aValue.GetType();
            if (aValue is Object)
            {
                Object mapped;
                if (aMap.TryGetValue((Object)aValue, out mapped))
                {
                    aCopy = mapped;
                }
                return true;
            }
            if (t.IsPrimitive || t.IsEnum)
            {
                return true;
            }
            // Unity does not serialize delegates, so a clone there does not get them, while here
            // each handler is carried over, and one bound to an object of the cloned hierarchy is
            // rebound to that object's copy.
            Delegate d = aValue as Delegate;
            if (d != null)
            {
                Delegate result = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    Object target = one.Target as Object;
                    Object mapped;
                    result = Delegate.Combine(result, target != null && aMap.TryGetValue(target, out mapped) ? Delegate.CreateDelegate(one.GetType(), mapped, one.Method) : one);
                }
                aCopy = result;
                return true;
            }
            Array array = aValue as Array;
            if (array != null)
            {
                Array newArray = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    if (TryCopy(array.GetValue(i), aMap, out element))
                    {
                        newArray.SetValue(element, i);
                    }
                }
                aCopy = newArray;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                Type elementType = t.GetGenericArguments()[0];
                foreach (object item in (IList)aValue)
                {
                    object element;
                    list.Add(TryCopy(item, aMap, out element) ? element : (elementType.IsValueType ? Activator.CreateInstance(elementType) : null));
                }
                aCopy = list;
                return true;
            }
            bool system = t.Namespace != null && t.Namespace.StartsWith("System");
            if (t.IsValueType)
            {
                // A struct that is not from System is copied field by field here even without
                // [Serializable], whereas Unity's serializer copies a custom struct only when it
                // is marked [Serializable].
                if (!system)
                {
                    aCopy = RuntimeHelpers.GetObjectValue(aValue);
                    CopyFields(aValue, aCopy, aMap);
                }
                return true;
            }
            if (!system && (IsStandIn(t) || t.IsSerializable))
            {
                ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                aCopy = ctor != null ? ctor.Invoke(null) : FormatterServices.GetUninitializedObject(t);
                CopyFields(aValue, aCopy, aMap);
                return true;
            }
            return false;
        }
    }
}
