/*
 * Internal enumeration that tells apart two trace panel kinds, Copy and Operand.
 */
namespace Agilent.SA.GPSA
{
    internal enum WhichTracePanelType
    {
        Copy,
        Operand,
    }
}
