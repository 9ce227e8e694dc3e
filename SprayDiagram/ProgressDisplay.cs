/*
 * Holds no state or behaviour; its only member is an empty public constructor.
 */
namespace SprayDiagram
{
    class ProgressDisplay
    {
        public ProgressDisplay() { }
    }
}
