/*
 * Pairs string encryption with matching decryption, each taking and returning strings.
 */
namespace Evlefen.Utility.Interfaces
{
    public interface ISecurityService
    {
        #region Methods
        string EncryptString(string StringToEncrypt);
        string DecryptString(string StringToDecrypt); 
        #endregion
    }
}
