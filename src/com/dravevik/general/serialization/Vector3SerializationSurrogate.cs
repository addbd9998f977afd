/*
 * Converts a Unity Vector3 to float entries x, y and z for a surrogate-based formatter, and
 * rebuilds the vector from those entries.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace com.dravevik.general.serialization
{
	sealed class Vector3SerializationSurrogate : ISerializationSurrogate
	{
		public void GetObjectData(System.Object obj, SerializationInfo info, StreamingContext context) {
			Vector3 v3 = (Vector3)obj;
			info.AddValue("x", v3.x);
			info.AddValue("y", v3.y);
			info.AddValue("z", v3.z);
            Debug.Log(v3);
		}
		
		public System.Object SetObjectData(System.Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			Vector3 v3 = (Vector3)obj;
			v3.x = (float)info.GetValue("x", typeof(float));
			v3.y = (float)info.GetValue("y", typeof(float));
			v3.z = (float)info.GetValue("z", typeof(float));
			// Vector3 is a struct, so the edits live in the local copy; the result has to be
			// reboxed and returned.
			obj = v3;
			return obj;
		}
	}
}
