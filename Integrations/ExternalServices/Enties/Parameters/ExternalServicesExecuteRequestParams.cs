/*
 * Builds the common JSON body that every request shares. Business partner numbers go out under
 * "motonetPH" and "fiksPH", and partner numbers go out under "motonet" and "fiks". The result
 * keeps only these four keys, so each subclass's ToJson adds its own fields back afterwards.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GALBEVIA.Integrations.ExternalServices.Domain.Interface;
using GALBEVIA.Integrations.ExternalServices.Interface;
using GALBEVIA.Integrations.ExternalServices.Model;
using System;
using System.Collections.Generic;

namespace GALBEVIA.Integrations.ExternalServices.Enties.Parameters
{
    public abstract class ExternalServicesExecuteRequestParams : IExternalServicesBaseRequestParams
    {
        [JsonIgnore]
        public virtual string ApiMethodName { get; set; }

        public BusinessPartner BusinessPartner { get; set; }
        public Partner Partner { get; set; }

        /// <summary>
        /// Example: with BusinessPartner {M1, F1} and Partner {M2, null}, the result is
        /// {"motonetPH":"M1","fiksPH":"F1","motonet":"M2","fiks":null}.
        /// </summary>
        public virtual string ToJson()
        {
            // BusinessPartner is defaulted before serializing so that SelectToken below finds an
            // object rather than a JSON null.
            if(BusinessPartner == null)
            {
                BusinessPartner = new BusinessPartner();
            }

            // The whole object is serialized, subclass properties included, but only the two
            // partner subtrees are read from it.
            JObject o = JObject.Parse(JsonConvert.SerializeObject(this));

            JToken businessPartner = o.SelectToken("BusinessPartner");

            Dictionary<string, Object> dict = new Dictionary<string, Object>();

            foreach (JToken prop in businessPartner.Children())
            {
                if (prop.Type == JTokenType.Property)
                {
                    JProperty p = prop as JProperty;
                    if (p.Name == "motonet" || p.Name == "fiks")
                    {
                        if (dict.ContainsKey(p.Name))
                        {
                            throw new InvalidOperationException($@"Element z tym samym kluczem już Istnieje w słowniku ! ExternalServicesExecuteRequestParams.BusinessPartner.{p.Name}");
                        }
                        // The "PH" suffix keeps the business partner's keys from colliding with
                        // the partner's own "motonet" and "fiks" keys.
                        dict.Add(p.Name + "PH", p.Value);
                    }
                }
            }

            // A null Partner serializes as a JSON null token, which has no children, so no partner
            // keys are added.
            var partner = o.SelectToken("Partner");

            foreach (JToken prop in partner.Children())
            {
                if (prop.Type == JTokenType.Property)
                {
                    JProperty p = prop as JProperty;
                    if (p.Name == "motonet" || p.Name == "fiks")
                    {
                        if (dict.ContainsKey(p.Name))
                        {
                            throw new InvalidOperationException($@"Element z tym samym kluczem już Istnieje w słowniku ! ExternalServicesExecuteRequestParams.Partner.{p.Name}");
                        }
                        dict.Add(p.Name, p.Value);
                    }
                }
            }
            // The output is indented; subclasses reparse it and append their own key.
            return JsonConvert.SerializeObject(dict, Formatting.Indented);
        }
    }


}
