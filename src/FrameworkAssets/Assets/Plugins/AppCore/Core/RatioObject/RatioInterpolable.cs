/// <summary>
/// Data of a RatioDependent component that can be blended between two of its values by a factor
/// </summary>
public interface RatioInterpolable<T>
{
    T GetInterpolated(T d1, T d2, float factor);
}
