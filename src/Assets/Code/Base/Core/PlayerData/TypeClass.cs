// How a value is stored in the player data document.
public enum TypeClass
{
    Primitive,
    PlayerDataSerializable,
    JSONArray
}
