/*
 * Request and reply shapes for the KYC calls. Every date, such as DateOfBirth and the expiry
 * dates, and every identity number is held as text, so no format is enforced here. VerifyKYCResp
 * and VerifyKYCResponse have the same two members, id and subscriberNumber, with the same types.
 */
namespace VELVERO.Models;

// KYC: number verification, subscriber and company registration, SIM swap, SMEGA registration.
public class VerifyxNumber
{
    /// <summary>
    /// The only member is named in PascalCase, unlike the camelCase reply members below.
    /// </summary>
    public string PhoneNumber { get; set; }
}

public class VerifyKYCResp
{
    /// <summary>
    /// id is numeric while subscriberNumber is text, so the number keeps any leading zeros.
    /// </summary>
    public int id { get; set; }
    public string subscriberNumber { get; set; }
}

public class VerifyKYCResponse
{
    public int id { get; set; }
    public string subscriberNumber { get; set; }
}

public class KYCStatus
{
    /// <summary>
    /// status is free text, so callers compare it as a string.
    /// </summary>
    public string status { get; set; }
}

public class KYCSubscriber
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string ContactNumber { get; set; }
    public string AltContactNumber { get; set; }
    /// <summary>
    /// Omang and Passport are separate members. The class requires neither, so either or both can
    /// be null.
    /// </summary>
    public string Omang { get; set; }
    public string Passport { get; set; }
    public string PostalAddress { get; set; }
    public string PhysicalAddress { get; set; }
    /// <summary>
    /// DateOfBirth and the expiry and due dates are strings, so the class does not check that they
    /// are valid dates.
    /// </summary>
    public string DateOfBirth { get; set; }
    public string Nationality { get; set; }
    public string OmangExpiryDate { get; set; }
    public string PassportExpiryDate { get; set; }
    public string PassportDueDate { get; set; }
    public string WorkPermitNumber { get; set; }
    public string ResidentPermitNumber { get; set; }
    public string Gender { get; set; }
    /// <summary>
    /// The guardian members sit beside the subscriber's own, and stay null unless set.
    /// </summary>
    public string GurdianID { get; set; }
    public string identityImageUrl { get; set; }
    public string identityImageUrlBack { get; set; }
    public string guardianIdentityImageUrl { get; set; }
    public string guardianIdentityImageUrlBack { get; set; }
}

public class KYCCompany
{
    public string CompanyJuristicPerson { get; set; }
    public string CompanyName { get; set; }
    public string CompanyUIN { get; set; }
    public string CompanyContactNumber { get; set; }
    public string CompanyPostalAddress { get; set; }
    public string CompanyPhysicalAddress { get; set; }
}

public class KYCSubscriberObject
{
    /// <summary>
    /// The reply spells its members in camelCase, unlike the PascalCase request in KYCSubscriber.
    /// </summary>
    public string subscriberNumber { get; set; }
    public string fullnames { get; set; }
    public string postalAddress { get; set; }
    public string physicalAddress { get; set; }
    public string dateOfBirth { get; set; }
    public string gender { get; set; }
    public string nationalIdentityNumber { get; set; }
    public string expiryDate { get; set; }
    public string nationality { get; set; }
    public string identityImageUrl { get; set; }
    public string identityImageUrlBack { get; set; }
    /// <summary>
    /// image and signature are text like every other member, so whatever form the reply uses for
    /// them is kept as sent.
    /// </summary>
    public string image { get; set; }
    public string signature { get; set; }
}

/// <summary>A subscriber's record in the billing system (C1).</summary>
public class C1User
{
    /// <summary>
    /// Member names mix forms such as billFname and id_type, so each must match the reply's
    /// spelling exactly for the serializer to fill it.
    /// </summary>
    public string billFname { get; set; }
    public string billLname { get; set; }
    public string custPhone1 { get; set; }
    public string dob { get; set; }
    public string id_type { get; set; }
    public string marital_status { get; set; }
    public string nationalId { get; set; }
    public string residence_permit_no { get; set; }
    public string work_permit_date_of_expiry { get; set; }
    public string billCity { get; set; }
    public string billAddress1 { get; set; }
    public string physicalAddress { get; set; }
}

public class Country
{
    public string Name { get; set; }
}

public class Swap
{
    /// <summary>
    /// Pairs the subscriber number with the SIM number, both held as text.
    /// </summary>
    public string subscriberNumber { get; set; }
    public string simNumber { get; set; }
}

public class SMEGAkyc
{
    /// <summary>
    /// Next-of-kin and funds details are held as text. contractImageUrl refers to the signed
    /// contract rather than holding it.
    /// </summary>
    public string KinFirstName { get; set; }
    public string KinLastName { get; set; }
    public string KinContactNumber { get; set; }
    public string Relationship { get; set; }
    public string SourceofFunds { get; set; }
    public string contractImageUrl { get; set; }
}

public class SMEGAkycResponse
{
    /// <summary>
    /// Holds only the kin's names, a subset of SMEGAkyc.
    /// </summary>
    public string KinFirstName { get; set; }
    public string KinLastName { get; set; }
}
