/*
 * Contract for production configuration components refreshed from an untyped object.
 */
namespace LanlaDor.Views.Production
{
    public interface IProductionConfigurationComponents
    {
        void update(object o);
    }
}
