using System;
using BRAVEBEX.Evaluator;
using System.Drawing;

namespace BRAVEBEX.Proteus.Evaluator {
    public class GISHelper {

        #region GIS Calulation Formulas


        /// <summary> 
        /// Convert angle to radian
        /// </summary>
        private static double ToRad(double input){
            return (input * (Math.PI / 180d));
        }

        /// <summary> 
        /// Returns distance between coordinates in kilometers
        /// </summary>
        public static double GetDistanceKm(double Lat1, double Long1, double Lat2, double Long2){
            // Inputs are in degrees, with latitude first for each point. The result is the
            // great-circle length on a sphere of this radius.
            const double r = 6371d; // Volumetric mean radius of Earth is 6371 +/- 1 km
            double deltaLat = ToRad(Lat2 - Lat1);
            double deltaLong = ToRad(Long2 - Long1);
            // This is the haversine form. The value a stays within 0..1 for real coordinates, and
            // Atan2 of its roots gives the central angle in radians.
            double a = Math.Pow(Math.Sin(deltaLat / 2), 2) + Math.Cos(ToRad(Lat1)) * Math.Cos(ToRad(Lat2)) * Math.Pow(Math.Sin(deltaLong / 2), 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            double distance = r * c; // Distance in Kilometers
            return distance;
        }

        /// <summary> 
        /// Scale factor between geographical coordinates and KM scale
        /// </summary>
        public static double GetGISToKmScaleFactor(double pX1, double pY1, double pX2, double pY2){
            double deltaX = pX2 - pX1;
            double deltaY = pY2 - pY1;
            // This is the straight-line length in raw coordinate units. For example, two points 1
            // degree apart on the equator give 1 / 111.19 km, about 0.009 units per km.
            double distanceG = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
            double distanceKm = GetDistanceKm(pY1, pX1, pY2, pX2);
            // Identical points give a zero km distance. Returning 0 avoids dividing by zero, but
            // any km offset scaled by this factor then collapses to nothing.
            if (distanceKm != 0)
                return distanceG / distanceKm;
            else
                return 0;
        }

        #region Functions for GIS Shape Drawing

        /// <summary> 
        /// For Polyline shape draw, middlepoints might be needed to recalculate links
        /// between the nodes and draw precise natural shape curve on GIS
        /// </summary>
        /// <remarks>
        /// pX and pY coordinates are in GIS format (not kilometers)
        /// pOffsetKm also needed in KM
        /// </remarks>
        public static PointF GetMidPointwPerpendicularOffset_GIS(double pX1, double pY1, double pX2, double pY2, double pOffsetKm){
            // The km offset is turned into coordinate units with the factor for this pair of
            // points, so it only holds near these points.
            return GetMidPointwPerpendicularOffset(pX1, pY1, pX2, pY2, pOffsetKm * GetGISToKmScaleFactor(pX1, pY1, pX2, pY2));
        }

        /// <summary> 
        /// For Polyline shape draw, middlepoints might be needed to recalculate links
        /// between the nodes and draw precise natural shape curve on GIS
        /// </summary>
        public static PointF GetMidPointwPerpendicularOffset(double pX1, double pY1, double pX2, double pY2, double pOffset){
            double deltaX = pX2 - pX1;
            double deltaY = pY2 - pY1;
            double angle = 0;
            // A vertical line has no slope for Atan, so it is fixed at 90 degrees. Atan returns
            // the same angle for A→B and for B→A, so the offset side depends only on the slope,
            // not on the point order.
            if (deltaX == 0)
                angle = (Math.PI / 2);
            else
                angle = Math.Atan(deltaY / deltaX);
            double midX = (float)(pX1 + pX2) / 2f;
            double midY = (float)(pY1 + pY2) / 2f;
            // Adding 90 degrees to the line angle moves the midpoint sideways. A positive offset
            // goes to the left of a line running in +x.
            midX += pOffset * Math.Cos(angle + (Math.PI / 2));
            midY += pOffset * Math.Sin(angle + (Math.PI / 2));
            return new PointF() { X = (float)midX, Y = (float)midY };
        }

        /// <summary> 
        /// For Polygon shape draw, cordinates of shape could be passed to GIS engine by WKT format
        /// </summary>
        public static string GetShapeBetweenTwoGISPoints(double pX1, double pY1, double pX2, double pY2, double pOffCenterKm, double pWidthKm, double pMoveKmA, double pMoveKmB, int pPrecision, string pShapeType){
            int precision = pPrecision;
            // Math.Round accepts at most 15 digits, so larger requests are clamped here. Only the
            // upper end is limited.
            if (precision > 15) precision = 15;

            double widthKm = pWidthKm;
            // The template puts y before x in each pair, so callers passing longitude as x get
            // latitude-first output.
            string wktGeometry = "POLYGON ((y1 x1, y2 x2, y3 x3, y4 x4))"; // yes, it is x and y in this order
            // A polyline uses only the first two corners. Setting the width to zero puts them on
            // the centre line, shifted only by the off-centre value.
            if (pShapeType.ToLower() == "polyline") {
                wktGeometry = "LINESTRING (y1 x1, y2 x2)";  // yes, it is x and y in this order
                widthKm = 0;
            }

            double deltaX = pX2 - pX1;
            double deltaY = pY2 - pY1;
            double angle = 0;
            if (deltaX == 0)
                angle = (deltaY < 0 ? -(Math.PI / 2) : (Math.PI / 2));
            else
                angle = Math.Atan2(deltaY, deltaX);

            double scaleFactor = GetGISToKmScaleFactor(pY1, pX1, pY2, pX2);
            double moveKmA = pMoveKmA * scaleFactor;
            double moveKmB = pMoveKmB * scaleFactor;
            double offCenterKm = pOffCenterKm * scaleFactor;  // must be translated to the full circle scale, to make sense
            double distanceKm = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);  // must be translated to the full circle scale, to make sense
            // The start is pushed forward by moveA and the far end by moveB. For example, a
            // distance of 10 with moveA 2 and moveB 1 gives a length of 9 measured from the new
            // start.
            double lengthKm = distanceKm - moveKmA + moveKmB;
            double widthK = widthKm * scaleFactor;

            // Corner A is shifted along the line by moveA and sideways by off-centre minus half
            // the width. This keeps the rectangle centred on the off-centre line, with B, C and D
            // built from A.
            double pXA = pX1 + ((double)moveKmA * Math.Cos(angle)) + ((offCenterKm - widthK / 2) * Math.Cos(angle + (Math.PI / 2)));
            double pYA = pY1 + ((double)moveKmA * Math.Sin(angle)) + ((offCenterKm - widthK / 2) * Math.Sin(angle + (Math.PI / 2)));
            double pXB = pXA + lengthKm * Math.Cos(angle);
            double pYB = pYA + lengthKm * Math.Sin(angle);
            double pXC = pXB + widthK * Math.Cos(angle + (Math.PI / 2));
            double pYC = pYB + widthK * Math.Sin(angle + (Math.PI / 2));
            double pXD = pXA + widthK * Math.Cos(angle + (Math.PI / 2));
            double pYD = pYA + widthK * Math.Sin(angle + (Math.PI / 2));

            // ToString uses the current culture, so a comma decimal separator is swapped for the
            // dot that WKT expects. The tokens hold letters, so a number written in earlier never
            // matches a later token.
            wktGeometry = wktGeometry.Replace("x1", Math.Round(pXA, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("y1", Math.Round(pYA, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("x2", Math.Round(pXB, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("y2", Math.Round(pYB, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("x3", Math.Round(pXC, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("y3", Math.Round(pYC, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("x4", Math.Round(pXD, precision).ToString().Replace(",", "."));
            wktGeometry = wktGeometry.Replace("y4", Math.Round(pYD, precision).ToString().Replace(",", "."));

            return wktGeometry;
        }

        #endregion


        /// <summary> 
        /// Returns the center point of the rectangle placed between two GIS points
        /// </summary>
        public static PointF GetMidPointBetweenTwoGISPoints(double pX1, double pY1, double pX2, double pY2, double pOffCenterKm, double pWidthKm, double pMoveKmA, double pMoveKmB) {

            double deltaX = pX2 - pX1;
            double deltaY = pY2 - pY1;
            double angle = 0;
            if (deltaX == 0)
                angle = (deltaY < 0 ? -(Math.PI / 2) : (Math.PI / 2));
            else
                angle = Math.Atan2(deltaY, deltaX);

            double scaleFactor = GetGISToKmScaleFactor(pY1, pX1, pY2, pX2);

            double moveKmA = pMoveKmA * scaleFactor;
            double moveKmB = pMoveKmB * scaleFactor;
            double offCenterKm = pOffCenterKm * scaleFactor;  // must be translated to the full circle scale, to make sense

            double distanceKm = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);  // must be translated to the full circle scale, to make sense

            double lengthKm = distanceKm - moveKmA + moveKmB;
            double widthK = pWidthKm * scaleFactor;

            double pXA = pX1 + ((double)moveKmA * Math.Cos(angle)) + ((offCenterKm - widthK / 2) * Math.Cos(angle + (Math.PI / 2)));
            double pYA = pY1 + ((double)moveKmA * Math.Sin(angle)) + ((offCenterKm - widthK / 2) * Math.Sin(angle + (Math.PI / 2)));
            double pXB = pXA + lengthKm * Math.Cos(angle);
            double pYB = pYA + lengthKm * Math.Sin(angle);
            double pXC = pXB + widthK * Math.Cos(angle + (Math.PI / 2));
            double pYC = pYB + widthK * Math.Sin(angle + (Math.PI / 2));
            double pXD = pXA + widthK * Math.Cos(angle + (Math.PI / 2));
            double pYD = pYA + widthK * Math.Sin(angle + (Math.PI / 2));

            // The centre is the plain average of the four corners, so it lies on the off-centre
            // line halfway along the shortened length.
            return new PointF((float)(pXA + pXB + pXC + pXD) / 4f, (float)(pYA + pYB + pYC + pYD) / 4f);
        }


        /// <summary> 
        /// For Polygon shape draw, cordinates of shape could be passed to GIS engine by WKT format
        /// </summary>
        public static string GetRectangleBetweenTwoPoints(double pX1Pix, double pY1Pix, double pX2Pix, double pY2Pix, double pOffCenterPix, double pWidthPix, double pWorldLength, double pWorldMoveA, double pWorldMoveB, string pFormatType, int pPrecision) {

            double deltaX = pX2Pix - pX1Pix;
            double deltaY = pY2Pix - pY1Pix;
            // The sign of the world length carries into the pixel length, so a negative world
            // length still gives a positive scale. For example, 200 pixels over a world length of
            // 50 gives 4 pixels per unit.
            double lengthPix = Math.Sqrt(deltaX * deltaX + deltaY * deltaY) * (pWorldLength > 0 ? 1 : -1);

            // Get scale-factor between Pixels and World
            double scaleFactor = 0;
            // With a zero world length the scale stays 0, so length and moves all become 0 and
            // corners B and C coincide with A and D.
            if (pWorldLength != 0)
                scaleFactor = lengthPix / pWorldLength;

            // WKT output keeps world units as given and is not converted to pixels.
            if (pFormatType.ToLower() == "wkt")
                scaleFactor = 1;

            return (GetRectangleBetweenTwoPoints_Pixels(pX1Pix, pY1Pix, pX2Pix, pY2Pix, pOffCenterPix, pWidthPix, pWorldLength * scaleFactor, pWorldMoveA * scaleFactor, pWorldMoveB * scaleFactor, pFormatType, pPrecision));

        }


        /// <summary> 
        /// For Polygon shape draw, cordinates of shape could be passed to GIS engine by WKT format
        /// </summary>
        public static string GetRectangleBetweenTwoPoints_Pixels(double pX1, double pY1, double pX2, double pY2, double pOffCenter, double pWidth, double pLength, double pMoveA, double pMoveB, string pFormatType, int pPrecision) {

            string GeneratedFormular = "";
            // The WKT template here is x-first, unlike the latitude-first one used for GIS shapes.
            // Any other format name gives the plain-text bracket form.
            if (pFormatType.ToLower() == "wkt")
                GeneratedFormular = "POLYGON ((x1 y1, x2 y2, x3 y3, x4 y4))";
            else
                GeneratedFormular = "Polygon: {[x1,y1], [x2,y2], [x3,y3], [x4,y4]}";

            double deltaX = pX2 - pX1;
            double deltaY = pY2 - pY1;
            double angle = 0;
            if (deltaX == 0)
                angle = (deltaY < 0 ? -(Math.PI / 2) : (Math.PI / 2));
            else
                angle = Math.Atan2(deltaY, deltaX);

            // The same rule applies here: shift the start by moveA and extend the end by moveB,
            // with everything in the caller's units.
            double lengthNew = pLength - pMoveA + pMoveB;

            double pXA = pX1 + ((double)pMoveA * Math.Cos(angle)) + ((pOffCenter - pWidth / 2) * Math.Cos(angle + (Math.PI / 2)));
            double pYA = pY1 + ((double)pMoveA * Math.Sin(angle)) + ((pOffCenter - pWidth / 2) * Math.Sin(angle + (Math.PI / 2)));
            double pXB = pXA + lengthNew * Math.Cos(angle);
            double pYB = pYA + lengthNew * Math.Sin(angle);
            double pXC = pXB + pWidth * Math.Cos(angle + (Math.PI / 2));
            double pYC = pYB + pWidth * Math.Sin(angle + (Math.PI / 2));
            double pXD = pXA + pWidth * Math.Cos(angle + (Math.PI / 2));
            double pYD = pYA + pWidth * Math.Sin(angle + (Math.PI / 2));

            // Math.Round throws for a precision outside 0..15, and that range is not clamped here.
            GeneratedFormular = GeneratedFormular.Replace("x1", Math.Round(pXA, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("y1", Math.Round(pYA, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("x2", Math.Round(pXB, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("y2", Math.Round(pYB, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("x3", Math.Round(pXC, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("y3", Math.Round(pYC, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("x4", Math.Round(pXD, pPrecision).ToString().Replace(",", "."));
            GeneratedFormular = GeneratedFormular.Replace("y4", Math.Round(pYD, pPrecision).ToString().Replace(",", "."));


            return GeneratedFormular;

        }

        #endregion
    }

}
