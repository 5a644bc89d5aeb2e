/*
 * Lists the flip directions left and right, plus None.
 */
namespace CinemaDirector
{
    public enum FlipDirection
    {
        Left,
        Right,
        None
    }
}
