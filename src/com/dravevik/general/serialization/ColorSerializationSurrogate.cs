/*
 * Converts a Unity Color to four float entries named r, g, b and a for a surrogate-based
 * formatter, and rebuilds the color from them.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace com.dravevik.general.serialization
{
	sealed class ColorSerializationSurrogate : ISerializationSurrogate
	{
		public void GetObjectData(System.Object obj, SerializationInfo info, StreamingContext context) {
			Color color = (Color)obj;
			info.AddValue("r", color.r);
			info.AddValue("g", color.g);
			info.AddValue("b", color.b);
			info.AddValue("a", color.a);
		}
		
		public System.Object SetObjectData(System.Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			Color color = (Color)obj;
			color.r = (float)info.GetValue("r", typeof(float));
			color.g = (float)info.GetValue("g", typeof(float));
			color.b = (float)info.GetValue("b", typeof(float));
			color.a = (float)info.GetValue("a", typeof(float));
			// Color is a struct, so the assignments changed only a local copy; the returned box is
			// what carries the rebuilt value.
			obj = color;
			return obj;
		}
	}
}
