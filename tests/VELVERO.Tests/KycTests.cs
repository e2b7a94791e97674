/*
 * Walks an agent through the KYC menu against an in-process server, reading the server's State to
 * get SMS codes and to check what was stored. Each test gets a fresh phone and a temp image file
 * from the constructor, and Dispose releases both. The helpers build on one another: Kyc logs in
 * by OTP and opens the menu, and Menu taps one item. Number submits the number to register and
 * stops at its OTP page, and Confirm enters that number's code. Citizen, PhotosAndSignature,
 * Company and Swap fill the later forms, so a test calls them in that order.
 */
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using VELVERO.Features.KYC.SIMSWAP;
using VELVERO.Features.KYC.SMEGA;
using VELVERO.Features.KYC.SubscriberReg;
using Xunit;

namespace VELVERO.Tests;

/// <summary>The KYC menu of an agent (26771234567) and the numbers it registers.</summary>
[Collection("Phone")]
public sealed class KycTests : IDisposable
{
    /// <summary>
    /// Fixed image bytes written to the temp file. Tests compare them with the bytes the server
    /// stored.
    /// </summary>
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
    /// <summary>
    /// Started as a field initializer, so each test begins on the walkthrough. xUnit builds a new
    /// instance for every test.
    /// </summary>
    readonly Phone phone = new Phone().Start();
    /// <summary>
    /// Path.GetTempFileName creates an empty file. The constructor fills it with Png, and
    /// AnEmptyPhotoIsNotUploaded empties it again.
    /// </summary>
    readonly string png = Path.GetTempFileName();

    public KycTests() => File.WriteAllBytes(png, Png);

    public void Dispose()
    {
        phone.Dispose();
        File.Delete(png);
    }

    /// <summary>
    /// Resolved from the server's services on each read, so it reflects the server's current data.
    /// </summary>
    State State => phone.Server.Services.GetRequiredService<State>();

    /// <summary>
    /// Matches on the 267-prefixed number and takes the entry with the greatest key. When a number
    /// has several codes, the one under the highest key is returned.
    /// </summary>
    string Otp(string number) => State.Otps.Where(o => o.Value.Number == number).MaxBy(o => o.Key).Value.Code;

    /// <summary>Logs in by SMS code and opens the KYC menu.</summary>
    string Kyc(string number = "71234567")
    {
        // Numbers are typed without 267. Otp and the home label use the prefixed form, so 71234567
        // is looked up as 26771234567.
        phone.WaitFor("Non Subscriber");
        phone.Tap("Login");
        phone.Type("1", number);
        phone.Tap("Proceed");
        phone.Type("2", Otp("267" + number));
        phone.Tap("Verify");
        phone.WaitFor("paid - 267" + number);
        phone.Tap("menu");
        phone.Tap("KYC");
        // The returned screen text lets a test check which menu items are offered.
        return phone.WaitFor("\"SIM\"");
    }

    void Menu(string item)
    {
        // Always logs in as the default agent 71234567.
        Kyc();
        phone.Tap(item);
    }

    /// <summary>Up to the OTP page for the number being registered.</summary>
    void Number(string item, string number)
    {
        Menu(item);
        // Field "5" is the number entry on the item's first page. The number is typed without 267.
        phone.Type("5", number);
        phone.Tap("Submit");
        phone.WaitFor("Confirm OTP");
    }

    void Confirm(string number)
    {
        // The code looked up is the one sent to the number being registered, not the one sent to
        // the agent.
        phone.Type("1", Otp("267" + number));
        phone.Tap("Confirm OTP");
    }

    /// <summary>A citizen's bio form for 74123456, the Omang and birth date given.</summary>
    void Citizen(string omang, string born = "1995-03-04")
    {
        Number("SIM", "74123456");
        Confirm("74123456");
        phone.WaitFor("Botswana");
        // Index 0 picks the first option. AForeignersRegistrationByPassportEnds picks 1, which
        // changes the ids of the later fields.
        phone.Pick("2", 0);
        phone.Type("3", "Lesego");
        phone.Type("4", "Tau");
        phone.Type("5", "74123456");
        phone.Type("9", born);
        phone.Pick("10", 0);
        // Whether the Omang is accepted depends on the gender picked at field 10. With index 0,
        // 123421234 passes and 123411234 is refused.
        phone.Type("11", omang);
        phone.Type("14", "2030-01-01");
        phone.Type("16", "P O Box 5 Maun");
        phone.Type("17", "Plot 77");
        phone.Tap("Next");
    }

    void Upload(string button, string source)
    {
        // Queues the image file the picker will return before the upload button is tapped.
        phone.Photo(png);
        phone.Tap(button);
        // The first Answer picks the capture source. The last one dismisses the success alert.
        phone.Answer(source);
        phone.WaitFor("successfully uploaded");
        phone.Answer("");
    }

    [Fact]
    public void VerifyingTheNumberByOtpOpensTheBioForm()
    {
        Number("SIM", "74123456");
        Confirm("74123456");
        phone.WaitFor("Bio Information");
        // The server records the initiator of the registration: agent 26771234567 for subject
        // 26774123456.
        Assert.Contains(State.Initiators.Values, i => i.Agent == "26771234567" && i.Subject == "26774123456");
    }

    [Fact]
    public void AWrongKycOtpIsRefused()
    {
        Number("SIM", "74123456");
        // A code other than the issued one fails verification and leaves the OTP page open.
        phone.Type("1", "0000");
        Assert.Contains("OTP verification failed", phone.Tap("Confirm OTP"));
        Assert.IsType<ConfirmOTPPage>(phone.Page);
    }

    [Fact]
    public void ANumberOutsideTheMobileRangeIsRefused()
    {
        Menu("SIM");
        phone.Type("5", "71234567");
        // 71234567 is refused here, while the 74 and 75 numbers in the other tests pass.
        Assert.Contains("Incorrect cellphone number", phone.Tap("Submit"));
    }

    [Fact]
    public void ANonAgentIsOfferedOnlySim()
    {
        // 72345678 is not an agent, so its KYC menu lacks SMEGA.
        Assert.DoesNotContain("SMEGA", Kyc("72345678"));
    }

    [Fact]
    public void ACitizensBioIsStoredAndLeadsToTheIdFront()
    {
        Citizen("123421234");
        phone.WaitFor("Upload Omang/Passport: FRONT");
        // The bio fields are stored under the full number as soon as Next succeeds, before any
        // photo is uploaded.
        Assert.Equal("123421234", State.Kyc["26774123456"]["Omang"]);
    }

    [Fact]
    public void AnOmangNotMatchingTheGenderIsRefused()
    {
        Citizen("123411234");
        phone.WaitFor("Incorrect Omang Number!");
        // The tabbed bio page stays open so the Omang can be corrected.
        Assert.IsType<SubscriberStartTabbedPage>(phone.Page);
    }

    /// <summary>Both ID photos, then the declaration ticked and the signature saved.</summary>
    void PhotosAndSignature()
    {
        phone.WaitFor("FRONT");
        // Both ID sides use the same button: the front comes from the camera, the back from the
        // gallery.
        Upload("Upload Omang/ Passport", "Take a Picture");
        Upload("Upload Omang/ Passport", "Select from Gallery");
        Sign("Add A Signature");
    }

    void Sign(string title)
    {
        phone.WaitFor(title);
        phone.Tap("NotSelected.png");
        // Saving the signature asks for storage-write permission, which shows as a marker in the
        // screen text.
        Assert.Contains("[permission] StorageWrite", phone.Tap("Save"));
    }

    [Fact]
    public void ACitizensPhotosAndSignatureAreStoredAndEndTheRegistration()
    {
        Citizen("123421234");
        PhotosAndSignature();
        phone.WaitFor("KYC information was submitted successfully");
        var images = State.Kyc["26774123456"].Images;
        // Stored URLs begin with images/. Slicing off that prefix gives the key into State.Images.
        Assert.Equal(Png, State.Images[images["identityImageUrl"]["images/".Length..]]);
        // An adult gets exactly three image keys: ID front, ID back and signature.
        Assert.Equal(["identityImageUrl", "identityImageUrlBack", "signature"], images.Keys.Order());
    }

    [Fact]
    public void AnEmptyPhotoIsNotUploaded()
    {
        Citizen("123421234");
        phone.WaitFor("FRONT");
        // Empties the temp file, so the picked photo has zero bytes.
        File.WriteAllBytes(png, []);
        phone.Photo(png);
        phone.Tap("Upload Omang/ Passport");
        Assert.Contains("Image was not uploaded", phone.Answer("Take a Picture"));
        Assert.IsType<Subscriberform2Page>(phone.Page);
        Assert.Empty(State.Kyc["26774123456"].Images);
    }

    // Only a citizen's birth date sets isSubMinor; a foreign adult's signature still leads to the end page.
    [Fact]
    public void AForeignersRegistrationByPassportEnds()
    {
        Number("SIM", "75345678");
        Confirm("75345678");
        phone.WaitFor("Botswana");
        // Index 1 selects the non-citizen option. The field ids shift: the passport is at 14, the
        // dates at 17 and 20, and the addresses at 22 and 23.
        phone.Pick("2", 1);
        phone.Type("3", "Thabo");
        phone.Type("4", "Nkosi");
        phone.Type("5", "75345678");
        phone.Type("9", "1980-05-06");
        phone.Pick("10", 1);
        phone.Type("14", "A1234567");
        phone.Type("17", "2020-01-01");
        phone.Type("20", "2030-01-01");
        phone.Type("22", "P O Box 9 Gaborone");
        phone.Type("23", "Plot 12");
        phone.Tap("Next");
        PhotosAndSignature();
        phone.WaitFor("KYC information was submitted successfully");
        Assert.Equal("A1234567", State.Kyc["26775345678"]["Passport"]);
        Assert.True(State.Kyc["26775345678"].Images.ContainsKey("signature"));
    }

    [Fact]
    public void AMinorsRegistrationGoesOnWithTheGuardian()
    {
        // A birth date in 2014 makes the citizen a minor, so the guardian pages follow the
        // subject's own signature.
        Citizen("123421234", "2014-06-01");
        PhotosAndSignature();
        phone.WaitFor("Guardian ID: Front");
        Upload("Upload Omang/ Passport", "Take a Picture");
        Upload("Upload Omang/ Passport", "Select from Gallery");
        phone.WaitFor("Guardian Photo");
        Upload("Upload Photo", "Take a Picture");
        Sign("Guardian Signature");
        phone.WaitFor("KYC information was submitted successfully");
        // Seven keys in all: the subject's three plus the guardian's ID front, ID back, photo and
        // signature.
        Assert.Equal(["guardianIdentityImageUrl", "guardianIdentityImageUrlBack", "guardianPhoto", "guardianSignature", "identityImageUrl", "identityImageUrlBack", "signature"],
            State.Kyc["26774123456"].Images.Keys.Order());
    }

    [Fact]
    public void SmegaRegistrationOpensAWallet()
    {
        Number("SMEGA", "75345678");
        Confirm("75345678");
        phone.WaitFor("SMEGA Registration");
        phone.Type("1", "Salary");
        phone.Type("2", "Neo");
        phone.Type("3", "Kgosi");
        phone.Type("4", "74111222");
        phone.Type("5", "Sister");
        phone.Tap("Next");
        // The wallet PIN, which the final assertion expects to be stored with the wallet.
        phone.Type("1", "2468");
        phone.Tap("Verify");
        phone.Photo(png);
        phone.Tap("Upload Contract");
        // An empty answer dismisses the dialog without choosing anything.
        phone.Answer("");
        phone.WaitFor("Smega registration was a success");
        Assert.Contains(State.Wallets, w => w.Number == "26775345678" && w.Pin == "2468");
    }

    [Fact]
    public void TheSmegaFormNeedsEveryField()
    {
        Number("SMEGA", "75345678");
        Confirm("75345678");
        phone.WaitFor("SMEGA Registration");
        phone.Type("2", "Neo");
        // Only field 2 is filled, so Next is refused and the form stays open.
        Assert.Contains("Please fill all required fields", phone.Tap("Next"));
        Assert.IsType<SMEGAFORMPage>(phone.Page);
    }

    /// <summary>The company part of the bio page for 74123456, the company's name given.</summary>
    string Company(string name)
    {
        Number("SIM", "74123456");
        Confirm("74123456");
        phone.WaitFor("Register Company");
        // On this page, Type finds fields by their label text rather than by a numeric id.
        phone.Type("Company Subscriber Number", "74123456");
        phone.Type("Company Name", name);
        phone.Type("Company UIN", "BW00001234567");
        phone.Type("Company Postal Address", "P O Box 100 Maun");
        phone.Type("Company Physical Address", "Plot 5 Maun Mall");
        // Returns the screen after the tap, so ACompanyWithoutANameIsRefused can check the refusal
        // message.
        return phone.Tap("Register Company");
    }

    [Fact]
    public void ACompanyIsRegisteredWithItsContactCertificateAndSignature()
    {
        Company("Maun Traders");
        phone.WaitFor("Company Contact Person");
        phone.Type("1", "74123456");
        phone.Pick("2", 0);
        phone.Type("3", "Kabo");
        phone.Type("4", "Phiri");
        phone.Type("5", "74123456");
        phone.Type("9", "1985-02-03");
        phone.Pick("10", 1);
        // With field 10 at index 1, 123411234 is accepted, although it was refused with index 0 in
        // AnOmangNotMatchingTheGenderIsRefused.
        phone.Type("11", "123411234");
        phone.Type("14", "2030-05-05");
        phone.Type("16", "P O Box 100 Maun");
        phone.Type("17", "Plot 5");
        phone.Tap("Next");
        phone.WaitFor("Upload Company Certificate");
        Upload("Upload Certificate", "Select from Gallery");
        Sign("Add A Signature");
        phone.WaitFor("KYC information was submitted successfully");
        var kyc = State.Kyc["26774123456"];
        Assert.Equal(("Maun Traders", "BW00001234567"), (kyc.Company["CompanyName"], kyc.Company["CompanyUIN"]));
        // Complete is expected to be true once the certificate and the signature are saved.
        Assert.True(kyc.Complete);
    }

    [Fact]
    public void ACompanyWithoutANameIsRefused()
    {
        Assert.Contains("Please fill all fields", Company(""));
        Assert.IsType<SubscriberStartTabbedPage>(phone.Page);
        // A refused company form stores nothing for the number.
        Assert.False(State.Kyc.ContainsKey("26774123456"));
    }

    void Swap(string sim)
    {
        Menu("SIM SWAP");
        // 72345678 is the number being swapped. Its details page must show before SWAP SIM can be
        // tapped.
        phone.Type("5", "72345678");
        phone.Tap("Submit");
        phone.WaitFor("Neo Dintwe");
        phone.Tap("SWAP SIM");
        phone.Type("5", sim);
        phone.Tap("Submit");
    }

    [Fact]
    public void ASimSwapMovesTheNumberToTheNewSim()
    {
        Swap("8926701000000999001");
        phone.WaitFor("Swapping was successful!");
        // State.Find takes the full number, and the subscriber's SimSerial must now hold the new
        // serial.
        Assert.Equal("8926701000000999001", State.Find("26772345678").SimSerial);
    }

    [Fact]
    public void ASwapToAnUnknownSimFails()
    {
        Swap("8926701000000999005");
        phone.WaitFor("Sim swap failed");
        // A serial the server does not know leaves the swap page open.
        Assert.IsType<SwapSimPage>(phone.Page);
    }
}
