using System;

namespace RenleVan
{
    /// <summary>
    /// Shared enums, layout constants in pixels, and the running function block count used for
    /// execution order.
    /// </summary>
    public class GlobalParam
    {
        public enum IO_Type
        {
            INPUT,
            OUTPUT
        };
        public enum RunMode
        { 
            EDIT,
            ONLINE,
            DEBUG 
        };

        public enum ValueType
        { 
            DIGITAL,
            DIGITAL_WITH_STATUS,
            INT,
            INT_WITH_STATUS,
            DOUBLE,
            DOUBLE_WITH_STATUS,
            STRING 
        };

        public enum FBType
        { 
            ACT,AND,NOT,CND,CMP,OR,DC,RS,SR,TP,BFI,BFO,
            PEG,NEG,OND,OFD,AI,AO,DI,DO,MAI,MAO,MDI,MDO,
            DINPARAM,DOUTPARAM,AINPARAM,AOUTPARAM,PI,CALC,
            PID,XFR,ADD,SUB,MUL,DIV,ABS,SQR,SIN,COS,TAN,
            COT,EXP,LOG,COUNTER,TIMER,COMPOSITE,GPC,MPC,
            FUZZY,NNET,
            SHAPE_RECTANGLE,SHAPE_LINE,SHAPE_ELLIPSE,SHAPE_TEXT,
            POINTER
        }

        public enum ObjectType
        {
            FunctionBlock,
            Connection,
            ShapeRectangle,
            ShapeEllipse,
            ShapeLine,
            ShapeText
        };
        /// <summary>
        /// Input and output pins are drawn as 8x8 squares; node positions and link points are
        /// derived from these sizes.
        /// </summary>
        public const int nodeWidth=8;//input ,output width
        public const int nodeHeight = 8;//input ,output height

        public const int OffsetToLeftRightBorder = 5;//input output node to 
        /// <summary>
        /// Vertical gap from the block's top edge to its first pin; with OffsetToLeftRightBorder,
        /// the first pin sits 20 pixels below the top.
        /// </summary>
        public const int OffsetToTopBottomBorder = 15;//function block top or bottom width error 

        public const int nodeDistance = 8;// distance of two node

        public const int textOffsetToNode = 1;//text to node offset

        public const int OffsetNodeToLine = 5; //in or output Node to line distance 

        public const int FBWidth = 100;//function block width
        public const int MaxFBWidth = 180;
        public const int MinFBWidth = 50;


        public const float PointToLine = 10.0F; //select line tracker width

        public const int PointOffsetToNode = 50;//function block distance

        public const int offBorder = 15;

        /// <summary>
        /// Global count of placed function blocks; DeleteFB decrements it once per deleted block,
        /// so it must match the number of blocks in the list.
        /// </summary>
        public static int order = 0;
    }
}
