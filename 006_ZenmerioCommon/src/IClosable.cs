/*
 * Two separate single-method contracts, Close and CloseOK.
 */
namespace Zenmerio.Common
{
    public interface IClosable
    {
        void Close();
    }
    public interface ICloseOK
    {
        void CloseOK();
    }
}
