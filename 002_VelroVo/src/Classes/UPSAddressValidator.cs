/*
 * Builds UPS address-validation XML requests from the address fields held on the instance, posts
 * them over HTTP and reduces the reply to a success flag and an optional message. Validate drives
 * the sequence. It first appends an access document carrying credentials from application settings
 * to the shared _request string. It then appends either a basic or a street-level validation
 * document, depending on AddressValidationType, and calls the matching send-and-parse method. Both
 * documents travel in one POST body, so the order of the builder calls fixes the order of the XML
 * in the request.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Linq;


namespace VelroVo.Classes
{
     public class UPSAddressValidator
    {
        /// <summary>
        /// Address parts supplied by the caller; an empty string means the element is left out of
        /// the request, and AddressLine is only written by the street-level builder.
        /// </summary>
        public string CountryCode, City, StateProvinceCode, PostalCode, AddressLine;
        /// <summary>
        /// Accumulated POST body: each builder appends a complete XML document, declaration
        /// included, and nothing in the class resets it, so it grows with every builder call on the
        /// instance.
        /// </summary>
        private string _request = "";
        /// <summary>
        /// Chooses the request and parsing path in Validate; a value other than Regular or
        /// StreetLevel sends nothing.
        /// </summary>
        public AddressValidationType AddressValidationType;
        
        /// <summary>
        /// All address parts default to empty, so callers can pass only the fields they know and
        /// the omitted ones produce no XML element.
        /// </summary>
        public UPSAddressValidator(AddressValidationType addressValidationType, string countryCode = "", string city = "", string stateProvinceCode = "",
            string postalCode = "", string addressLine = "")
        {
            CountryCode = countryCode;
            City = city;
            StateProvinceCode = stateProvinceCode;
            PostalCode = postalCode;
            AddressLine = addressLine;
            AddressValidationType = addressValidationType;
        }
        public UPSValidationResponse Validate()
        {
            // The access document must come first in the body, ahead of either validation
            // document.
            BuildAccessRequest();
            // Returned unchanged, with no HTTP call, when AddressValidationType matches neither
            // branch.
            var result = new UPSValidationResponse();
            if (AddressValidationType == AddressValidationType.Regular)
            {
                BuildValidationRequest();
                result = SendRequestAndParseResponse();
            }
            else if (AddressValidationType == AddressValidationType.StreetLevel)
            {
                BuildXValidationRequest();
                result = SendRequestAndParseXResponse();
            }

            return result;
        }

        /// <summary>
        /// Writes an AccessRequest document with license number, user id and password read from
        /// application settings, in that order, and appends its OuterXml to _request.
        /// </summary>
        private void BuildAccessRequest()
        {
            var request = new XmlDocument();
            var declaration = request.CreateXmlDeclaration("1.0", "UTF-8", null);
            request.AppendChild(declaration);

            var accessRequest = (XmlElement)request.AppendChild(request.CreateElement("AccessRequest"));
            var accessLicenseNumber = request.CreateElement("AccessLicenseNumber");
            accessLicenseNumber.InnerText = Properties.Settings.Default.UPSAccessLicenseNumber;

            var userid = request.CreateElement("UserId");
            userid.InnerText = Properties.Settings.Default.UPSUserID;

            var password = request.CreateElement("Password");
            password.InnerText = Properties.Settings.Default.UPSPassword;


            accessRequest.AppendChild(accessLicenseNumber);
            accessRequest.AppendChild(userid);
            accessRequest.AppendChild(password);
            _request += request.OuterXml;
        }
        /// <summary>
        /// Builds the basic request with action AV and an Address element holding country, city,
        /// state and postal code, each only when non-empty; AddressLine is not sent on this path.
        /// </summary>
        private void BuildValidationRequest()
        {
            var request = new XmlDocument();
            var declaration = request.CreateXmlDeclaration("1.0", "UTF-8", null);
            request.AppendChild(declaration);

            var validationRequest = (XmlElement)request.AppendChild(request.CreateElement("AddressValidationRequest"));
            validationRequest.SetAttribute("xml:lang", "en-US");

            var innerRequest = (XmlElement)validationRequest.AppendChild(request.CreateElement("Request"));
            var requestAction = request.CreateElement("RequestAction");
            requestAction.InnerText = "AV";
            innerRequest.AppendChild(requestAction);

            var address = (XmlElement)validationRequest.AppendChild(request.CreateElement("Address"));
            // Fields are compared only with the empty string, and the child element order follows
            // these checks: country, city, state, postal code.
            if(CountryCode!="")
            {
                var countryCode = request.CreateElement("CountryCode");
                countryCode.InnerText = CountryCode;
                address.AppendChild(countryCode);
            }
            if (City != "")
            {
                var city = request.CreateElement("City");
                city.InnerText = City;
                address.AppendChild(city);
            }
            if (StateProvinceCode != "")
            {
                var stateProvinceCode = request.CreateElement("StateProvinceCode");
                stateProvinceCode.InnerText = StateProvinceCode;
                address.AppendChild(stateProvinceCode);
            }
            if (PostalCode != "")
            {
                var postalCode = request.CreateElement("PostalCode");
                postalCode.InnerText = PostalCode;
                address.AppendChild(postalCode);
            }
          
            _request += request.OuterXml;
        }
        /// <summary>
        /// Street-level variant: action XAV with RequestOption 3, and the address placed under
        /// AddressKeyFormat with other element names, City as PoliticalDivision2, StateProvinceCode
        /// as PoliticalDivision1 and PostalCode as PostcodePrimaryLow, followed by AddressLine.
        /// </summary>
        private void BuildXValidationRequest()
        {
            var request = new XmlDocument();
            var declaration = request.CreateXmlDeclaration("1.0", "UTF-8", null);
            request.AppendChild(declaration);

            var validationRequest = (XmlElement)request.AppendChild(request.CreateElement("AddressValidationRequest"));
            validationRequest.SetAttribute("xml:lang", "en-US");

            var innerRequest = (XmlElement)validationRequest.AppendChild(request.CreateElement("Request"));
            var requestAction = request.CreateElement("RequestAction");
            requestAction.InnerText = "XAV";
            innerRequest.AppendChild(requestAction);

            var requestOption = request.CreateElement("RequestOption");
            requestOption.InnerText = "3";
            innerRequest.AppendChild(requestOption);

            var addressKeyFormat = (XmlElement)validationRequest.AppendChild(request.CreateElement("AddressKeyFormat"));
                
            if (CountryCode != "")
            {
                var countryCode = request.CreateElement("CountryCode");
                countryCode.InnerText = CountryCode;
                addressKeyFormat.AppendChild(countryCode);
            }
            if (City != "")
            {
                var city = request.CreateElement("PoliticalDivision2");
                city.InnerText = City;
                addressKeyFormat.AppendChild(city);
            }
            if (StateProvinceCode != "")
            {
                var stateProvinceCode = request.CreateElement("PoliticalDivision1");
                stateProvinceCode.InnerText = StateProvinceCode;
                addressKeyFormat.AppendChild(stateProvinceCode);
            }
            if (PostalCode != "")
            {
                var postalCode = request.CreateElement("PostcodePrimaryLow");
                postalCode.InnerText = PostalCode;
                addressKeyFormat.AppendChild(postalCode);
            }
            if (AddressLine != "")
            {
                var xstreet = request.CreateElement("AddressLine");
                xstreet.InnerText = AddressLine;
                addressKeyFormat.AppendChild(xstreet);
            }

            _request += request.OuterXml;
        }

        /// <summary>
        /// Posts _request as text/xml to the UPSAVProductionUrl setting and reads the first
        /// ResponseStatusCode. Success is set true only when that code is "1" and the first Quality
        /// under the first AddressValidationResult is exactly the string "1.0". A quality of
        /// "0.98", for example, leaves Success as the new response object has it and sets no
        /// Message.
        /// </summary>
        private UPSValidationResponse SendRequestAndParseResponse()
        {
            var result = new UPSValidationResponse();
            try
            {
                var upsResponse = HttpHelper.HttpPostRequest(Properties.Settings.Default.UPSAVProductionUrl, _request, "text/xml");
                var xmlResponse = XDocument.Parse(upsResponse);
                var responseText = xmlResponse.Descendants("ResponseStatusCode").FirstOrDefault();
                if (responseText != null)
                {
                    var responseCode = responseText.Value;
                    if (responseCode == "1")
                    {
                        var addressValidationResult = xmlResponse.Descendants("AddressValidationResult").FirstOrDefault();
                        if (addressValidationResult != null)
                        {
                            var result1 = addressValidationResult.Descendants("Quality").FirstOrDefault();

                            if (result1 != null)
                            {
                                var qualityValue = result1.Value;
                                if (qualityValue == "1.0")
                                {
                                    result.Success = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        //parse response error
                        var error = xmlResponse.Descendants("ErrorDescription").FirstOrDefault();
                        // When the status is not 1 but no ErrorDescription is present, the result
                        // is returned without a Message.
                        if (error != null)
                        {
                            result.Success = false;
                            result.Message = error.Value;
                        }
                    }
                }
        }
            catch (Exception exception)
            {
                // Any exception from the POST or from XDocument.Parse ends up here, so callers get
                // the exception text in Message instead of a thrown error.
                result.Success = false;
                result.Message = exception.Message;
            }
            return result;
        }

        /// <summary>
        /// Same exchange against the UPSXAVProductionUrl setting, but success is judged the other
        /// way round. With status 1, the reply counts as valid only when it contains no
        /// AddressKeyFormat element at all. Any such element leaves Success as the new response
        /// object has it and sets no Message.
        /// </summary>
        private UPSValidationResponse SendRequestAndParseXResponse()
        {
            var result = new UPSValidationResponse();
            try
            {
                var upsResponse = HttpHelper.HttpPostRequest(Properties.Settings.Default.UPSXAVProductionUrl, _request, "text/xml");
                var xmlResponse = XDocument.Parse(upsResponse);
                
                var responseText = xmlResponse.Descendants("ResponseStatusCode").FirstOrDefault();
                if (responseText != null)
                {
                    var responseCode = responseText.Value;
                    if (responseCode == "1")
                    {
                        // Despite its name, this variable holds the first AddressKeyFormat element
                        // of the reply; its mere presence decides the outcome.
                        var addressValidationResult = xmlResponse.Descendants("AddressKeyFormat").FirstOrDefault();
                        if (addressValidationResult == null)
                        {
                            result.Success = true;
                        }
                    }
                    else
                    {
                        // For any status other than 1, the first ErrorDescription, when present,
                        // becomes the Message.
                        var error = xmlResponse.Descendants("ErrorDescription").FirstOrDefault();
                        if (error != null)
                        {
                            result.Success = false;
                            result.Message = error.Value;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are reported the same way as on the basic path.
                result.Success = false;
                result.Message = exception.Message;
            }
            return result;
        }
      
    }
}
