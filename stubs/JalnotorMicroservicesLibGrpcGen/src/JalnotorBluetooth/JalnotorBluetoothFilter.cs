// Stands in for the generated gRPC message JalnotorBluetooth.JalnotorBluetoothFilter of the
// microservices library (the filter a Bluetooth microservice listens with).
namespace JalnotorBluetooth
{
    public sealed partial class JalnotorBluetoothFilter
    {
        public Types.FilterType FilterType { get; set; } = Types.FilterType.NONE;

        public static partial class Types
        {
            public enum FilterType
            {
                NONE = 0,
            }
        }
    }
}
