/*
 * Builds a read-only information page entirely in code. The page is a vertical stack of text
 * labels that all get the same alignment and margin, placed inside a ScrollView so that text
 * taller than the screen can be scrolled. Nothing is bound or stored, and every paragraph is a
 * fixed string set once, when the page is constructed.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace VELVERO.Features.About
{
    /// <summary>
    /// The whole page comes from the constructor, and nothing overrides appearing or disappearing,
    /// so each new instance builds its labels again from scratch.
    /// </summary>
    public class AboutUsPage : ContentPage
    {
        /// <summary>
        /// To add a paragraph, create a Label, copy the four settings used below, and call
        /// stackLayout.Children.Add at the point where it should appear.
        /// </summary>
        public AboutUsPage()
        {
            // Thickness(left, top, right, bottom) = (5,10,5,10) puts 5 units on each side and 10
            // above and below the whole column.
            StackLayout stackLayout = new StackLayout();
            stackLayout.Padding = new Thickness(5,10,5,10);

            // Title is the page's own property. The label texts do not repeat it.
            Title = "About VELVERO";
            // Every label gets the same three layout settings. Start pins each label to the
            // top-left of its slot instead of centering it there.
            Label aboutUsData1 = new Label();
            aboutUsData1.Text = "Kalahari Linkworks Limited (VELVERO), a telecommunications services provider, was established in 1980 by an Act of Parliament (VELVERO Act) to provide, develop, operate and manage Botswana's national and international telecommunications services.";
            aboutUsData1.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData1.HorizontalOptions = LayoutOptions.StartAndExpand;
            // Thickness(5) applies 5 on all four sides. Added to the stack padding, the text
            // starts 10 units from the left edge (5 + 5), and adjacent labels are 10 units apart
            // (5 below one, 5 above the next).
            aboutUsData1.Margin = new Thickness(5);

            Label aboutUsData2 = new Label();
            aboutUsData2.Text = "VELVERO is the market leader of converged telecommunication products providing retail and wholesale products and services to mobile operators, Independent Service Providers (ISPs), regional service providers and international service providers. VELVERO has interconnections and relationships with multiple service providers in the region making it a trusted partner for both provisioning of services to neighboring countries and as a transit partner for transit product and services. ";
            aboutUsData2.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData2.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData2.Margin = new Thickness(5);

            // On-screen order follows the order of the Children.Add calls, not the order the
            // labels are declared. Labels 1 and 2 are added here together, and every later label
            // is added right after it is configured.
            stackLayout.Children.Add(aboutUsData1);
            stackLayout.Children.Add(aboutUsData2);
            Label aboutUsData3 = new Label();
            aboutUsData3.Text = "Prior to the formation of VELVERO, telecommunications services were provided and run under the Department of Posts and Telecommunications in the Ministry of Works and Communications ";
            aboutUsData3.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData3.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData3.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData3);
            Label aboutUsData4 = new Label();
            aboutUsData4.Text = "In 1996, an amendment of the VELVERO (Telecommunications) Act repealed the monopoly of VELVERO and introduced other service providers in the telecommunications arena. The liberalization of the industry gained momentum in 1998, with the introduction of two mobile operators in the market.";
            aboutUsData4.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData4.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData4.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData4);
            Label aboutUsData5 = new Label();
            aboutUsData5.Text = "A Privatization Policy was born in 2000, through which the Government intended to implement a reform programme to improve the efficiency, productivity and competiveness of the public sector, which included VELVERO. ";
            aboutUsData5.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData5.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData5.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData5);
            Label aboutUsData6 = new Label();
            aboutUsData6.Text = "In 2006, competition was introduced in the International calling market allowing ISPs to provide Voice over Internet Protocol (VOIP) services. In 2007, all telecommunications network operators were awarded service neutral licenses which permitted them to operate fixed line telephony as well as cellular telephony business. In 2008, VELVERO mobile network, beMOBILE was established. ";
            aboutUsData6.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData6.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData6.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData6);
            Label aboutUsData7 = new Label();
            aboutUsData7.Text = "In 2008, the Government, in line with the Privatization Policy of 2000, decided to privatize VELVERO and Parliament passed the VELVERO (Transition) Act to assist the process.";
            aboutUsData7.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData7.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData7.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData7);
            Label aboutUsData8 = new Label();
            aboutUsData8.Text = "In August 2012, in preparation of VELVERO privatisation, the Government established Botswana Fibre Networks (BoFiNet) to manage and operate long distance transmission networks. Some of VELVERO assets were transferred to BoFiNet to enable it to deliver on its mandate. ";
            aboutUsData8.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData8.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData8.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData8);
            Label aboutUsData9 = new Label();
            aboutUsData9.Text = "In April 2016, following a successful Initial Public Offering (IPO), VELVERO was listed in the Botswana Stock Exchange (BSE) with over fifty thousand shareholders; the largest of any listed entity in Botswana.";
            aboutUsData9.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData9.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData9.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData9);
            Label aboutUsData10 = new Label();
            aboutUsData10.Text = "In September 2016, VELVERO launched a single monolithic brand bringing all the three business units; beMOBILE, VELVERO Wholesale and VELVERO Fixed, under one single roof making the Company more agile and responsive to customer needs.";
            aboutUsData10.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData10.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData10.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData10);

            // This last label has empty text but the same options and margin, and it is appended
            // after all the text paragraphs.
            Label aboutUsData11 = new Label();
            aboutUsData11.Text = "";
            aboutUsData11.VerticalOptions = LayoutOptions.StartAndExpand;
            aboutUsData11.HorizontalOptions = LayoutOptions.StartAndExpand;
            aboutUsData11.Margin = new Thickness(5);
            stackLayout.Children.Add(aboutUsData11);

            // The stack is wrapped in a ScrollView so it can take its full height and be scrolled.
            // Placed directly as page content, any paragraphs below the visible area could not be
            // reached.
            Content = new ScrollView()
            { 
                Content = stackLayout
            };
        }
    }
}
