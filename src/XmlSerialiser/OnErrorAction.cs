/*
 * Three choices numbered from 0, so ThrowException is the default value.
 */
namespace XmlSerialiser
{
    #region Enums

    public enum OnErrorAction
    {
        ThrowException,
        ReturnTheSameValue,
        ReturnNull
    }

    #endregion
}
