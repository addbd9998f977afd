using System.Runtime.Serialization;
using UnityEngine;

namespace com.dravevik.general.serialization
{
	/// <summary>
	/// Serialization surrogate that stores a Color as four floats named r, g, b and a.
	/// </summary>
	sealed class ColorSerializationSurrogate : ISerializationSurrogate
	{
		public void GetObjectData(System.Object obj, SerializationInfo info, StreamingContext context) {
			Color v2 = (Color)obj;
			info.AddValue("r", v2.r);
			info.AddValue("g", v2.g);
			info.AddValue("b", v2.b);
			info.AddValue("a", v2.a);
		}
		
		public System.Object SetObjectData(System.Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			// Color is a struct, so the changed copy must be returned. Writing to obj alone would
			// not reach the caller.
			Color v2 = (Color)obj;
			v2.r = (float)info.GetValue("r", typeof(float));
			v2.g = (float)info.GetValue("g", typeof(float));
			v2.b = (float)info.GetValue("b", typeof(float));
			v2.a = (float)info.GetValue("a", typeof(float));
			obj = v2;
			return obj;
		}
	}
}
