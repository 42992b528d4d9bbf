namespace VelroVo.Classes
{
    /// <summary>
    /// Which check UPSAddressValidator asks for: Regular is the city and postal-code check (AV),
    /// StreetLevel the street-level check (XAV).
    /// </summary>
    public enum AddressValidationType
    {
        Regular,
        StreetLevel
    }

    /// <summary>
    /// The outcome of UPSAddressValidator.Validate: Success when the service confirmed the
    /// address, Message the service's error description (or the exception's text).
    /// </summary>
    public class UPSValidationResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
