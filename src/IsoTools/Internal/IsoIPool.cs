/*
 * Pool contract for items of type T: Take hands out an item and Release gives one back.
 */
namespace IsoTools.Internal
{
    public interface IsoIPool<T>
    {
        T Take();
        void Release(T item);
    }
}
