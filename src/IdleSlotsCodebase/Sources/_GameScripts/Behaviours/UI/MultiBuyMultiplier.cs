// How many levels one press of a building's buy button buys: the number after the X.
public enum MultiBuyMultiplier
{
    X1,
    X10,
    X25,
    X50
}
