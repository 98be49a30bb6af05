// The materials MaterialsFactory hands out as a new instance to each user.
public enum InstantiableMaterialType
{
    ObjectWith3Colors,
    Shining
}
