/*
 * Looks up product data for a GTIN/EAN number over HTTP and exposes the outcome through the
 * inherited Produkte, HasError and Error members. SetProdukte builds the request address from the
 * URL-encoded hardware fingerprint and the optional number. SetProductsBgs then downloads the
 * bytes, deserializes them into the generated response type and flattens every product of every
 * returned GTIN into one list. GetServiceAddress only builds an address for the scanner lookup and
 * fetches nothing.
 */
using System;
using System.Collections.Generic;
using NLog;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Services.GtinEan {
    public class GtinBgs : GtinBase {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected const string DICTIONARY = "MobileClientXT.Applications:Loc.GtinProviderRes";

        private const string BGS_ADDRESS = @"http://gtin.galsania.example/serve.php?id=#MOBIL_ID#";
        private const string BGS_SCANNER_ADDRESS = @"http://gtin.galsania.example/lookup.php?id=#MOBIL_ID#&gtin=#EAN_GTIN#";

        /// <summary>
        /// With the default argument the #EAN_GTIN# token is replaced by itself, so the returned
        /// address keeps the token for later substitution. Any other placeholder is inserted
        /// without URL encoding, unlike the fingerprint.
        /// </summary>
        public override string GetServiceAddress(string placeholder = "#EAN_GTIN#")

        {

            return BGS_SCANNER_ADDRESS.Replace("#MOBIL_ID#", CommonUtils.UrlEncode(CommonUtils.GetHardwareFingerprint(false)))

                                      .Replace("#EAN_GTIN#", placeholder);

        }
        public override GtinBase SetProdukte(string europeanArticleNumber) {
            string bgsAddress = BGS_ADDRESS.Replace("#MOBIL_ID#", CommonUtils.UrlEncode(CommonUtils.GetHardwareFingerprint(false)));
            // A null or empty number sends the request without a gtin parameter; otherwise the
            // trimmed, encoded number is appended, so " 4001234567890 " becomes
            // &gtin=4001234567890.
            if (!string.IsNullOrEmpty(europeanArticleNumber)) {
                bgsAddress += @"&gtin=" + CommonUtils.UrlEncode(europeanArticleNumber.Trim());
            }
            SetProductsBgs(bgsAddress);
            // Returns itself so the caller can pass this instance on as the lookup result.
            return this;
        }


        private void SetProductsBgs(string bgsAddress) {
            // The list and the error state are reset on every call, so results from an earlier
            // lookup never leak into this one.
            Produkte = new List<GtinProduktInfo>();
            HasError = false;
            Error = null;
            try {
                var byteResponse = CommonUtils.PageToByte(bgsAddress);
                // When no bytes come back, the freshly reset state remains: an empty list,
                // HasError false and Error null.
                if (byteResponse == null) {
                    return;
                }
                var response = AdvancedSerializationService<galsaniaGtin>.Deserialize(byteResponse);
                // A top-level error type of "0" marks success; any other value sets HasError and
                // skips all products.
                if (response.error.type.Equals("0")) {
                    foreach (gtinInfoType gtinInfo in response.galsaniaGtinInfo) {
                        foreach (gtinProductInfoType productInfo in gtinInfo.product) {
                            GtinProduktInfo gtinProductInfo = new GtinProduktInfo(gtinInfo.gtin) {
                                Name = productInfo.name,
                                DetailName = productInfo.detailname,
                                Beschreibung = productInfo.description,
                                Hauptkategorie = productInfo.maincategory,
                                Unterkategorie = productInfo.subcategory,
                                Inhalte = productInfo.contents,
                                Ursprung = productInfo.origin,
                                Bewertet = productInfo.validated
                            };
                            if (productInfo.vendor != null) {
                                gtinProductInfo.HerstellerName = productInfo.vendor.name;
                                gtinProductInfo.HerstellerBasenumber = productInfo.vendor.basenumber;
                                gtinProductInfo.HerstellerGln = productInfo.vendor.gln;
                                gtinProductInfo.HerstellerStatus = productInfo.vendor.status;
                                gtinProductInfo.HerstellerState = productInfo.vendor.state;
                                gtinProductInfo.HerstellerCity = productInfo.vendor.city;
                                gtinProductInfo.HerstellerZip = productInfo.vendor.zip;
                                gtinProductInfo.HerstellerStreet = productInfo.vendor.street;
                                gtinProductInfo.HerstellerPhone = productInfo.vendor.phone;
                                gtinProductInfo.HerstellerEmail = productInfo.vendor.email;
                                gtinProductInfo.HerstellerWebsite = productInfo.vendor.website;
                                // The vendor date is copied only when dateSpecified reports that
                                // it was supplied.
                                if (productInfo.vendor.dateSpecified) {
                                    gtinProductInfo.HerstellerDate = productInfo.vendor.date;
                                }
                            }

                            // A per-GTIN error does not drop that GTIN's products; its message is
                            // attached to each of them as Information.
                            if (!gtinInfo.error.type.Equals("0")) {
                                gtinProductInfo.Information = gtinInfo.error.error;
                            }
                            Produkte.Add(gtinProductInfo);
                        }
                    }
                }
                else {
                    HasError = true;
                }

                // Set in both branches, so the service's message is kept even on success.
                Error = response.error.error;
            }
            catch (Exception ex) {
                logger.Error("Fehler beim Abruf des GTIN-Dienstes (" + bgsAddress + "): " + ex);
                Error = "Es ist ein Fehler aufgetreten. (Siehe LOG)";
                HasError = true;
            }
        }
    }
}
