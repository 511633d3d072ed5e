/*
 * Wraps an array of contractor summary DTOs as an XML-serializable response with a fixed root
 * element name.
 */
using GALBEVIA.Contest.API.DTO;
using System;
using System.Xml.Serialization;
namespace GALBEVIA.Contenst.Domain.Messages
{
    [Serializable]
    [XmlRoot(ElementName = "GetContestSummaryResponse")]
   public class GetContestSummaryResponse
    {
        public ContrahentSummaryDTO[] ContrahentSummaryValues { get; set; }
    }
}
