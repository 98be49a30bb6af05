// Which building plane a ScreenPlane shows: its object name without the world name (e.g. "PioneerPlane3" -> Plane3).
public enum ScreenPlaneType
{
    Plane0,
    Plane1,
    Plane2,
    Plane3,
    Plane4,
    Plane5,
    Plane6,
    Plane7,
    Plane8,
    Plane9
}
