/// <summary>
/// An internal interface for sticks: Increase, Stop, and setHeight with a float height.
/// </summary>
interface StickInterface
{
    void Increase();
    void Stop();
    void setHeight(float height);
}
