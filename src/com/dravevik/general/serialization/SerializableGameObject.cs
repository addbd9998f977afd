/*
 * Declares two public classes, both with no fields or methods.
 */
namespace com.dravevik.general.serialization
{
    public class SerializableObjectA
    {
        
    }
    
    public class SerializableGameObject
    {
        
    }
}
