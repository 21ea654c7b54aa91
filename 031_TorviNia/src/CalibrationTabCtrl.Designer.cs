using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace TorviNia
{
    public partial class CalibrationTabCtrl
    {
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            buttonDefault = new Button();
            textTolerance = new TextBox();
            label6 = new Label();
            textMaxLED = new TextBox();
            label5 = new Label();
            groupBox2 = new GroupBox();
            textCO2Target = new TextBox();
            labelCO2 = new Label();
            textPHTarget = new TextBox();
            label3 = new Label();
            label2 = new Label();
            textO2Target = new TextBox();
            textDarkOffset = new TextBox();
            label1 = new Label();
            buttonSaveCalib = new Button();
            buttonLoadCalib = new Button();
            buttonPreCalibrate = new Button();
            checkDebugFile = new CheckBox();

            panelH12 = new Panel();
            textH12 = new TextBox();
            shapeContainerH12 = new ShapeContainer();
            LED_1_H12 = new RectangleShape();
            LED_2_H12 = new RectangleShape();

            panelG12 = new Panel();
            textG12 = new TextBox();
            shapeContainerG12 = new ShapeContainer();
            LED_1_G12 = new RectangleShape();
            LED_2_G12 = new RectangleShape();

            panelF12 = new Panel();
            textF12 = new TextBox();
            shapeContainerF12 = new ShapeContainer();
            LED_1_F12 = new RectangleShape();
            LED_2_F12 = new RectangleShape();

            panelE12 = new Panel();
            textE12 = new TextBox();
            shapeContainerE12 = new ShapeContainer();
            LED_1_E12 = new RectangleShape();
            LED_2_E12 = new RectangleShape();

            panelD12 = new Panel();
            textD12 = new TextBox();
            shapeContainerD12 = new ShapeContainer();
            LED_1_D12 = new RectangleShape();
            LED_2_D12 = new RectangleShape();

            panelC12 = new Panel();
            textC12 = new TextBox();
            shapeContainerC12 = new ShapeContainer();
            LED_1_C12 = new RectangleShape();
            LED_2_C12 = new RectangleShape();

            panelB12 = new Panel();
            textB12 = new TextBox();
            shapeContainerB12 = new ShapeContainer();
            LED_1_B12 = new RectangleShape();
            LED_2_B12 = new RectangleShape();

            panelA12 = new Panel();
            textA12 = new TextBox();
            shapeContainerA12 = new ShapeContainer();
            LED_1_A12 = new RectangleShape();
            LED_2_A12 = new RectangleShape();

            panelH11 = new Panel();
            textH11 = new TextBox();
            shapeContainerH11 = new ShapeContainer();
            LED_1_H11 = new RectangleShape();
            LED_2_H11 = new RectangleShape();

            panelG11 = new Panel();
            textG11 = new TextBox();
            shapeContainerG11 = new ShapeContainer();
            LED_1_G11 = new RectangleShape();
            LED_2_G11 = new RectangleShape();

            panelF11 = new Panel();
            textF11 = new TextBox();
            shapeContainerF11 = new ShapeContainer();
            LED_1_F11 = new RectangleShape();
            LED_2_F11 = new RectangleShape();

            panelE11 = new Panel();
            textE11 = new TextBox();
            shapeContainerE11 = new ShapeContainer();
            LED_1_E11 = new RectangleShape();
            LED_2_E11 = new RectangleShape();

            panelD11 = new Panel();
            textD11 = new TextBox();
            shapeContainerD11 = new ShapeContainer();
            LED_1_D11 = new RectangleShape();
            LED_2_D11 = new RectangleShape();

            panelC11 = new Panel();
            textC11 = new TextBox();
            shapeContainerC11 = new ShapeContainer();
            LED_1_C11 = new RectangleShape();
            LED_2_C11 = new RectangleShape();

            panelB11 = new Panel();
            textB11 = new TextBox();
            shapeContainerB11 = new ShapeContainer();
            LED_1_B11 = new RectangleShape();
            LED_2_B11 = new RectangleShape();

            panelA11 = new Panel();
            textA11 = new TextBox();
            shapeContainerA11 = new ShapeContainer();
            LED_1_A11 = new RectangleShape();
            LED_2_A11 = new RectangleShape();

            panelH10 = new Panel();
            textH10 = new TextBox();
            shapeContainerH10 = new ShapeContainer();
            LED_1_H10 = new RectangleShape();
            LED_2_H10 = new RectangleShape();

            panelG10 = new Panel();
            textG10 = new TextBox();
            shapeContainerG10 = new ShapeContainer();
            LED_1_G10 = new RectangleShape();
            LED_2_G10 = new RectangleShape();

            panelF10 = new Panel();
            textF10 = new TextBox();
            shapeContainerF10 = new ShapeContainer();
            LED_1_F10 = new RectangleShape();
            LED_2_F10 = new RectangleShape();

            panelE10 = new Panel();
            textE10 = new TextBox();
            shapeContainerE10 = new ShapeContainer();
            LED_1_E10 = new RectangleShape();
            LED_2_E10 = new RectangleShape();

            panelD10 = new Panel();
            textD10 = new TextBox();
            shapeContainerD10 = new ShapeContainer();
            LED_1_D10 = new RectangleShape();
            LED_2_D10 = new RectangleShape();

            panelC10 = new Panel();
            textC10 = new TextBox();
            shapeContainerC10 = new ShapeContainer();
            LED_1_C10 = new RectangleShape();
            LED_2_C10 = new RectangleShape();

            panelB10 = new Panel();
            textB10 = new TextBox();
            shapeContainerB10 = new ShapeContainer();
            LED_1_B10 = new RectangleShape();
            LED_2_B10 = new RectangleShape();

            panelA10 = new Panel();
            textA10 = new TextBox();
            shapeContainerA10 = new ShapeContainer();
            LED_1_A10 = new RectangleShape();
            LED_2_A10 = new RectangleShape();

            panelH9 = new Panel();
            textH9 = new TextBox();
            shapeContainerH9 = new ShapeContainer();
            LED_1_H9 = new RectangleShape();
            LED_2_H9 = new RectangleShape();

            panelG9 = new Panel();
            textG9 = new TextBox();
            shapeContainerG9 = new ShapeContainer();
            LED_1_G9 = new RectangleShape();
            LED_2_G9 = new RectangleShape();

            panelF9 = new Panel();
            textF9 = new TextBox();
            shapeContainerF9 = new ShapeContainer();
            LED_1_F9 = new RectangleShape();
            LED_2_F9 = new RectangleShape();

            panelE9 = new Panel();
            textE9 = new TextBox();
            shapeContainerE9 = new ShapeContainer();
            LED_1_E9 = new RectangleShape();
            LED_2_E9 = new RectangleShape();

            panelD9 = new Panel();
            textD9 = new TextBox();
            shapeContainerD9 = new ShapeContainer();
            LED_1_D9 = new RectangleShape();
            LED_2_D9 = new RectangleShape();

            panelC9 = new Panel();
            textC9 = new TextBox();
            shapeContainerC9 = new ShapeContainer();
            LED_1_C9 = new RectangleShape();
            LED_2_C9 = new RectangleShape();

            panelB9 = new Panel();
            textB9 = new TextBox();
            shapeContainerB9 = new ShapeContainer();
            LED_1_B9 = new RectangleShape();
            LED_2_B9 = new RectangleShape();

            panelA9 = new Panel();
            textA9 = new TextBox();
            shapeContainerA9 = new ShapeContainer();
            LED_1_A9 = new RectangleShape();
            LED_2_A9 = new RectangleShape();

            panelH8 = new Panel();
            textH8 = new TextBox();
            shapeContainerH8 = new ShapeContainer();
            LED_1_H8 = new RectangleShape();
            LED_2_H8 = new RectangleShape();

            panelG8 = new Panel();
            textG8 = new TextBox();
            shapeContainerG8 = new ShapeContainer();
            LED_1_G8 = new RectangleShape();
            LED_2_G8 = new RectangleShape();

            panelF8 = new Panel();
            textF8 = new TextBox();
            shapeContainerF8 = new ShapeContainer();
            LED_1_F8 = new RectangleShape();
            LED_2_F8 = new RectangleShape();

            panelE8 = new Panel();
            textE8 = new TextBox();
            shapeContainerE8 = new ShapeContainer();
            LED_1_E8 = new RectangleShape();
            LED_2_E8 = new RectangleShape();

            panelD8 = new Panel();
            textD8 = new TextBox();
            shapeContainerD8 = new ShapeContainer();
            LED_1_D8 = new RectangleShape();
            LED_2_D8 = new RectangleShape();

            panelC8 = new Panel();
            textC8 = new TextBox();
            shapeContainerC8 = new ShapeContainer();
            LED_1_C8 = new RectangleShape();
            LED_2_C8 = new RectangleShape();

            panelB8 = new Panel();
            textB8 = new TextBox();
            shapeContainerB8 = new ShapeContainer();
            LED_1_B8 = new RectangleShape();
            LED_2_B8 = new RectangleShape();

            panelA8 = new Panel();
            textA8 = new TextBox();
            shapeContainerA8 = new ShapeContainer();
            LED_1_A8 = new RectangleShape();
            LED_2_A8 = new RectangleShape();

            panelH7 = new Panel();
            textH7 = new TextBox();
            shapeContainerH7 = new ShapeContainer();
            LED_1_H7 = new RectangleShape();
            LED_2_H7 = new RectangleShape();

            panelG7 = new Panel();
            textG7 = new TextBox();
            shapeContainerG7 = new ShapeContainer();
            LED_1_G7 = new RectangleShape();
            LED_2_G7 = new RectangleShape();

            panelF7 = new Panel();
            textF7 = new TextBox();
            shapeContainerF7 = new ShapeContainer();
            LED_1_F7 = new RectangleShape();
            LED_2_F7 = new RectangleShape();

            panelE7 = new Panel();
            textE7 = new TextBox();
            shapeContainerE7 = new ShapeContainer();
            LED_1_E7 = new RectangleShape();
            LED_2_E7 = new RectangleShape();

            panelD7 = new Panel();
            textD7 = new TextBox();
            shapeContainerD7 = new ShapeContainer();
            LED_1_D7 = new RectangleShape();
            LED_2_D7 = new RectangleShape();

            panelC7 = new Panel();
            textC7 = new TextBox();
            shapeContainerC7 = new ShapeContainer();
            LED_1_C7 = new RectangleShape();
            LED_2_C7 = new RectangleShape();

            panelB7 = new Panel();
            textB7 = new TextBox();
            shapeContainerB7 = new ShapeContainer();
            LED_1_B7 = new RectangleShape();
            LED_2_B7 = new RectangleShape();

            panelA7 = new Panel();
            textA7 = new TextBox();
            shapeContainerA7 = new ShapeContainer();
            LED_1_A7 = new RectangleShape();
            LED_2_A7 = new RectangleShape();

            panelH6 = new Panel();
            textH6 = new TextBox();
            shapeContainerH6 = new ShapeContainer();
            LED_1_H6 = new RectangleShape();
            LED_2_H6 = new RectangleShape();

            panelG6 = new Panel();
            textG6 = new TextBox();
            shapeContainerG6 = new ShapeContainer();
            LED_1_G6 = new RectangleShape();
            LED_2_G6 = new RectangleShape();

            panelF6 = new Panel();
            textF6 = new TextBox();
            shapeContainerF6 = new ShapeContainer();
            LED_1_F6 = new RectangleShape();
            LED_2_F6 = new RectangleShape();

            panelE6 = new Panel();
            textE6 = new TextBox();
            shapeContainerE6 = new ShapeContainer();
            LED_1_E6 = new RectangleShape();
            LED_2_E6 = new RectangleShape();

            panelD6 = new Panel();
            textD6 = new TextBox();
            shapeContainerD6 = new ShapeContainer();
            LED_1_D6 = new RectangleShape();
            LED_2_D6 = new RectangleShape();
            LED_3_D6 = new RectangleShape();

            panelC6 = new Panel();
            textC6 = new TextBox();
            shapeContainerC6 = new ShapeContainer();
            LED_1_C6 = new RectangleShape();
            LED_2_C6 = new RectangleShape();
            LED_3_C6 = new RectangleShape();

            panelB6 = new Panel();
            textB6 = new TextBox();
            shapeContainerB6 = new ShapeContainer();
            LED_1_B6 = new RectangleShape();
            LED_2_B6 = new RectangleShape();
            LED_3_B6 = new RectangleShape();

            panelA6 = new Panel();
            textA6 = new TextBox();
            shapeContainerA6 = new ShapeContainer();
            LED_1_A6 = new RectangleShape();
            LED_2_A6 = new RectangleShape();
            LED_3_A6 = new RectangleShape();

            panelH5 = new Panel();
            textH5 = new TextBox();
            shapeContainerH5 = new ShapeContainer();
            LED_1_H5 = new RectangleShape();
            LED_2_H5 = new RectangleShape();

            panelG5 = new Panel();
            textG5 = new TextBox();
            shapeContainerG5 = new ShapeContainer();
            LED_1_G5 = new RectangleShape();
            LED_2_G5 = new RectangleShape();

            panelF5 = new Panel();
            textF5 = new TextBox();
            shapeContainerF5 = new ShapeContainer();
            LED_1_F5 = new RectangleShape();
            LED_2_F5 = new RectangleShape();

            panelE5 = new Panel();
            textE5 = new TextBox();
            shapeContainerE5 = new ShapeContainer();
            LED_1_E5 = new RectangleShape();
            LED_2_E5 = new RectangleShape();

            panelD5 = new Panel();
            textD5 = new TextBox();
            shapeContainerD5 = new ShapeContainer();
            LED_1_D5 = new RectangleShape();
            LED_2_D5 = new RectangleShape();
            LED_3_D5 = new RectangleShape();

            panelC5 = new Panel();
            textC5 = new TextBox();
            shapeContainerC5 = new ShapeContainer();
            LED_1_C5 = new RectangleShape();
            LED_2_C5 = new RectangleShape();
            LED_3_C5 = new RectangleShape();

            panelB5 = new Panel();
            textB5 = new TextBox();
            shapeContainerB5 = new ShapeContainer();
            LED_1_B5 = new RectangleShape();
            LED_2_B5 = new RectangleShape();
            LED_3_B5 = new RectangleShape();

            panelA5 = new Panel();
            textA5 = new TextBox();
            shapeContainerA5 = new ShapeContainer();
            LED_1_A5 = new RectangleShape();
            LED_2_A5 = new RectangleShape();
            LED_3_A5 = new RectangleShape();

            panelH4 = new Panel();
            textH4 = new TextBox();
            shapeContainerH4 = new ShapeContainer();
            LED_1_H4 = new RectangleShape();
            LED_2_H4 = new RectangleShape();

            panelG4 = new Panel();
            textG4 = new TextBox();
            shapeContainerG4 = new ShapeContainer();
            LED_1_G4 = new RectangleShape();
            LED_2_G4 = new RectangleShape();

            panelF4 = new Panel();
            textF4 = new TextBox();
            shapeContainerF4 = new ShapeContainer();
            LED_1_F4 = new RectangleShape();
            LED_2_F4 = new RectangleShape();

            panelE4 = new Panel();
            textE4 = new TextBox();
            shapeContainerE4 = new ShapeContainer();
            LED_1_E4 = new RectangleShape();
            LED_2_E4 = new RectangleShape();

            panelD4 = new Panel();
            textD4 = new TextBox();
            shapeContainerD4 = new ShapeContainer();
            LED_1_D4 = new RectangleShape();
            LED_2_D4 = new RectangleShape();
            LED_3_D4 = new RectangleShape();

            panelC4 = new Panel();
            textC4 = new TextBox();
            shapeContainerC4 = new ShapeContainer();
            LED_1_C4 = new RectangleShape();
            LED_2_C4 = new RectangleShape();
            LED_3_C4 = new RectangleShape();

            panelB4 = new Panel();
            textB4 = new TextBox();
            shapeContainerB4 = new ShapeContainer();
            LED_1_B4 = new RectangleShape();
            LED_2_B4 = new RectangleShape();
            LED_3_B4 = new RectangleShape();

            panelA4 = new Panel();
            textA4 = new TextBox();
            shapeContainerA4 = new ShapeContainer();
            LED_1_A4 = new RectangleShape();
            LED_2_A4 = new RectangleShape();
            LED_3_A4 = new RectangleShape();

            panelH3 = new Panel();
            textH3 = new TextBox();
            shapeContainerH3 = new ShapeContainer();
            LED_1_H3 = new RectangleShape();
            LED_2_H3 = new RectangleShape();

            panelG3 = new Panel();
            textG3 = new TextBox();
            shapeContainerG3 = new ShapeContainer();
            LED_1_G3 = new RectangleShape();
            LED_2_G3 = new RectangleShape();

            panelF3 = new Panel();
            textF3 = new TextBox();
            shapeContainerF3 = new ShapeContainer();
            LED_1_F3 = new RectangleShape();
            LED_2_F3 = new RectangleShape();

            panelE3 = new Panel();
            textE3 = new TextBox();
            shapeContainerE3 = new ShapeContainer();
            LED_1_E3 = new RectangleShape();
            LED_2_E3 = new RectangleShape();

            panelD3 = new Panel();
            textD3 = new TextBox();
            shapeContainerD3 = new ShapeContainer();
            LED_1_D3 = new RectangleShape();
            LED_2_D3 = new RectangleShape();
            LED_3_D3 = new RectangleShape();

            panelC3 = new Panel();
            textC3 = new TextBox();
            shapeContainerC3 = new ShapeContainer();
            LED_1_C3 = new RectangleShape();
            LED_2_C3 = new RectangleShape();
            LED_3_C3 = new RectangleShape();

            panelB3 = new Panel();
            textB3 = new TextBox();
            shapeContainerB3 = new ShapeContainer();
            LED_1_B3 = new RectangleShape();
            LED_2_B3 = new RectangleShape();
            LED_3_B3 = new RectangleShape();

            panelA3 = new Panel();
            textA3 = new TextBox();
            shapeContainerA3 = new ShapeContainer();
            LED_1_A3 = new RectangleShape();
            LED_2_A3 = new RectangleShape();
            LED_3_A3 = new RectangleShape();

            panelH2 = new Panel();
            textH2 = new TextBox();
            shapeContainerH2 = new ShapeContainer();
            LED_1_H2 = new RectangleShape();
            LED_2_H2 = new RectangleShape();

            panelG2 = new Panel();
            textG2 = new TextBox();
            shapeContainerG2 = new ShapeContainer();
            LED_1_G2 = new RectangleShape();
            LED_2_G2 = new RectangleShape();

            panelF2 = new Panel();
            textF2 = new TextBox();
            shapeContainerF2 = new ShapeContainer();
            LED_1_F2 = new RectangleShape();
            LED_2_F2 = new RectangleShape();

            panelE2 = new Panel();
            textE2 = new TextBox();
            shapeContainerE2 = new ShapeContainer();
            LED_1_E2 = new RectangleShape();
            LED_2_E2 = new RectangleShape();

            panelD2 = new Panel();
            textD2 = new TextBox();
            shapeContainerD2 = new ShapeContainer();
            LED_1_D2 = new RectangleShape();
            LED_2_D2 = new RectangleShape();
            LED_3_D2 = new RectangleShape();

            panelC2 = new Panel();
            textC2 = new TextBox();
            shapeContainerC2 = new ShapeContainer();
            LED_1_C2 = new RectangleShape();
            LED_2_C2 = new RectangleShape();
            LED_3_C2 = new RectangleShape();

            panelB2 = new Panel();
            textB2 = new TextBox();
            shapeContainerB2 = new ShapeContainer();
            LED_1_B2 = new RectangleShape();
            LED_2_B2 = new RectangleShape();
            LED_3_B2 = new RectangleShape();

            panelA2 = new Panel();
            textA2 = new TextBox();
            shapeContainerA2 = new ShapeContainer();
            LED_1_A2 = new RectangleShape();
            LED_2_A2 = new RectangleShape();
            LED_3_A2 = new RectangleShape();

            panelH1 = new Panel();
            textH1 = new TextBox();
            shapeContainerH1 = new ShapeContainer();
            LED_1_H1 = new RectangleShape();
            LED_2_H1 = new RectangleShape();

            panelG1 = new Panel();
            textG1 = new TextBox();
            shapeContainerG1 = new ShapeContainer();
            LED_1_G1 = new RectangleShape();
            LED_2_G1 = new RectangleShape();

            panelF1 = new Panel();
            textF1 = new TextBox();
            shapeContainerF1 = new ShapeContainer();
            LED_1_F1 = new RectangleShape();
            LED_2_F1 = new RectangleShape();

            panelE1 = new Panel();
            textE1 = new TextBox();
            shapeContainerE1 = new ShapeContainer();
            LED_1_E1 = new RectangleShape();
            LED_2_E1 = new RectangleShape();

            panelD1 = new Panel();
            textD1 = new TextBox();
            shapeContainerD1 = new ShapeContainer();
            LED_1_D1 = new RectangleShape();
            LED_2_D1 = new RectangleShape();
            LED_3_D1 = new RectangleShape();

            panelC1 = new Panel();
            textC1 = new TextBox();
            shapeContainerC1 = new ShapeContainer();
            LED_1_C1 = new RectangleShape();
            LED_2_C1 = new RectangleShape();
            LED_3_C1 = new RectangleShape();

            panelB1 = new Panel();
            textB1 = new TextBox();
            shapeContainerB1 = new ShapeContainer();
            LED_1_B1 = new RectangleShape();
            LED_2_B1 = new RectangleShape();
            LED_3_B1 = new RectangleShape();

            panelA1 = new Panel();
            textA1 = new TextBox();
            shapeContainerA1 = new ShapeContainer();
            LED_1_A1 = new RectangleShape();
            LED_2_A1 = new RectangleShape();
            LED_3_A1 = new RectangleShape();

            groupBox3 = new GroupBox();
            checkAutoLED = new CheckBox();
            progressLEDCalibration2 = new ProgressBar();
            comboLEDDisplaySelection = new ComboBox();
            label8 = new Label();
            progressLEDCalibration1 = new ProgressBar();
            radioLEDDisplayEmission = new RadioButton();
            radioLEDDisplayLED = new RadioButton();

            groupBox4 = new GroupBox();
            checkAutoOffset = new CheckBox();
            comboOffsetDisplaySelection = new ComboBox();
            label7 = new Label();
            progressOffsetCalibration = new ProgressBar();
            radioOffsetDisplayEmission = new RadioButton();
            radioOffsetDisplayOffset = new RadioButton();

            panelOffsetCh12 = new Panel();
            textOffsetCh12 = new TextBox();
            shapeContainerCh12 = new ShapeContainer();
            Ch12_1 = new RectangleShape();
            Ch12_2 = new RectangleShape();

            panelOffsetCh11 = new Panel();
            textOffsetCh11 = new TextBox();
            shapeContainerCh11 = new ShapeContainer();
            Ch11_1 = new RectangleShape();
            Ch11_2 = new RectangleShape();

            panelOffsetCh10 = new Panel();
            textOffsetCh10 = new TextBox();
            shapeContainerCh10 = new ShapeContainer();
            Ch10_1 = new RectangleShape();
            Ch10_2 = new RectangleShape();

            panelOffsetCh9 = new Panel();
            textOffsetCh9 = new TextBox();
            shapeContainerCh9 = new ShapeContainer();
            Ch9_1 = new RectangleShape();
            Ch9_2 = new RectangleShape();

            panelOffsetCh8 = new Panel();
            textOffsetCh8 = new TextBox();
            shapeContainerCh8 = new ShapeContainer();
            Ch8_1 = new RectangleShape();
            Ch8_2 = new RectangleShape();

            panelOffsetCh7 = new Panel();
            textOffsetCh7 = new TextBox();
            shapeContainerCh7 = new ShapeContainer();
            Ch7_1 = new RectangleShape();
            Ch7_2 = new RectangleShape();

            panelOffsetCh6 = new Panel();
            textOffsetCh6 = new TextBox();
            shapeContainerCh6 = new ShapeContainer();
            Ch6_1 = new RectangleShape();
            Ch6_2 = new RectangleShape();
            Ch6_3 = new RectangleShape();

            panelOffsetCh5 = new Panel();
            textOffsetCh5 = new TextBox();
            shapeContainerCh5 = new ShapeContainer();
            Ch5_1 = new RectangleShape();
            Ch5_2 = new RectangleShape();
            Ch5_3 = new RectangleShape();

            panelOffsetCh4 = new Panel();
            textOffsetCh4 = new TextBox();
            shapeContainerCh4 = new ShapeContainer();
            Ch4_1 = new RectangleShape();
            Ch4_2 = new RectangleShape();
            Ch4_3 = new RectangleShape();

            panelOffsetCh3 = new Panel();
            textOffsetCh3 = new TextBox();
            shapeContainerCh3 = new ShapeContainer();
            Ch3_1 = new RectangleShape();
            Ch3_2 = new RectangleShape();
            Ch3_3 = new RectangleShape();

            panelOffsetCh2 = new Panel();
            textOffsetCh2 = new TextBox();
            shapeContainerCh2 = new ShapeContainer();
            Ch2_1 = new RectangleShape();
            Ch2_2 = new RectangleShape();
            Ch2_3 = new RectangleShape();

            panelOffsetCh1 = new Panel();
            textOffsetCh1 = new TextBox();
            shapeContainerCh1 = new ShapeContainer();
            Ch1_1 = new RectangleShape();
            Ch1_2 = new RectangleShape();
            Ch1_3 = new RectangleShape();

            groupBox5 = new GroupBox();
            comboCalibrationSelection = new ComboBox();
            buttonCalibrate = new Button();
            progressCalibration = new ProgressBar();
            buttonAbort = new Button();
            ComboThings = new GroupBox();
            comboThingsSelection = new ComboBox();
            checkUseNewCalibration = new CheckBox();
            buttonReset = new Button();
            checkDoPreCalib = new CheckBox();

            groupBox1.SuspendLayout();

            groupBox2.SuspendLayout();

            panelH12.SuspendLayout();

            panelG12.SuspendLayout();

            panelF12.SuspendLayout();

            panelE12.SuspendLayout();

            panelD12.SuspendLayout();

            panelC12.SuspendLayout();

            panelB12.SuspendLayout();

            panelA12.SuspendLayout();

            panelH11.SuspendLayout();

            panelG11.SuspendLayout();

            panelF11.SuspendLayout();

            panelE11.SuspendLayout();

            panelD11.SuspendLayout();

            panelC11.SuspendLayout();

            panelB11.SuspendLayout();

            panelA11.SuspendLayout();

            panelH10.SuspendLayout();

            panelG10.SuspendLayout();

            panelF10.SuspendLayout();

            panelE10.SuspendLayout();

            panelD10.SuspendLayout();

            panelC10.SuspendLayout();

            panelB10.SuspendLayout();

            panelA10.SuspendLayout();

            panelH9.SuspendLayout();

            panelG9.SuspendLayout();

            panelF9.SuspendLayout();

            panelE9.SuspendLayout();

            panelD9.SuspendLayout();

            panelC9.SuspendLayout();

            panelB9.SuspendLayout();

            panelA9.SuspendLayout();

            panelH8.SuspendLayout();

            panelG8.SuspendLayout();

            panelF8.SuspendLayout();

            panelE8.SuspendLayout();

            panelD8.SuspendLayout();

            panelC8.SuspendLayout();

            panelB8.SuspendLayout();

            panelA8.SuspendLayout();

            panelH7.SuspendLayout();

            panelG7.SuspendLayout();

            panelF7.SuspendLayout();

            panelE7.SuspendLayout();

            panelD7.SuspendLayout();

            panelC7.SuspendLayout();

            panelB7.SuspendLayout();

            panelA7.SuspendLayout();

            panelH6.SuspendLayout();

            panelG6.SuspendLayout();

            panelF6.SuspendLayout();

            panelE6.SuspendLayout();

            panelD6.SuspendLayout();

            panelC6.SuspendLayout();

            panelB6.SuspendLayout();

            panelA6.SuspendLayout();

            panelH5.SuspendLayout();

            panelG5.SuspendLayout();

            panelF5.SuspendLayout();

            panelE5.SuspendLayout();

            panelD5.SuspendLayout();

            panelC5.SuspendLayout();

            panelB5.SuspendLayout();

            panelA5.SuspendLayout();

            panelH4.SuspendLayout();

            panelG4.SuspendLayout();

            panelF4.SuspendLayout();

            panelE4.SuspendLayout();

            panelD4.SuspendLayout();

            panelC4.SuspendLayout();

            panelB4.SuspendLayout();

            panelA4.SuspendLayout();

            panelH3.SuspendLayout();

            panelG3.SuspendLayout();

            panelF3.SuspendLayout();

            panelE3.SuspendLayout();

            panelD3.SuspendLayout();

            panelC3.SuspendLayout();

            panelB3.SuspendLayout();

            panelA3.SuspendLayout();

            panelH2.SuspendLayout();

            panelG2.SuspendLayout();

            panelF2.SuspendLayout();

            panelE2.SuspendLayout();

            panelD2.SuspendLayout();

            panelC2.SuspendLayout();

            panelB2.SuspendLayout();

            panelA2.SuspendLayout();

            panelH1.SuspendLayout();

            panelG1.SuspendLayout();

            panelF1.SuspendLayout();

            panelE1.SuspendLayout();

            panelD1.SuspendLayout();

            panelC1.SuspendLayout();

            panelB1.SuspendLayout();

            panelA1.SuspendLayout();

            groupBox3.SuspendLayout();

            groupBox4.SuspendLayout();

            panelOffsetCh12.SuspendLayout();

            panelOffsetCh11.SuspendLayout();

            panelOffsetCh10.SuspendLayout();

            panelOffsetCh9.SuspendLayout();

            panelOffsetCh8.SuspendLayout();

            panelOffsetCh7.SuspendLayout();

            panelOffsetCh6.SuspendLayout();

            panelOffsetCh5.SuspendLayout();

            panelOffsetCh4.SuspendLayout();

            panelOffsetCh3.SuspendLayout();

            panelOffsetCh2.SuspendLayout();

            panelOffsetCh1.SuspendLayout();

            groupBox5.SuspendLayout();
            ComboThings.SuspendLayout();
            SuspendLayout();
            // groupBox1
            // 
            groupBox1.Controls.Add(buttonDefault);
            groupBox1.Controls.Add(textTolerance);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(textMaxLED);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(groupBox2);
            groupBox1.Controls.Add(textDarkOffset);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(buttonSaveCalib);
            groupBox1.Controls.Add(buttonLoadCalib);
            groupBox1.Location = new System.Drawing.Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(826, 67);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Calibration Parameters";
            // 
            // buttonDefault
            // 
            buttonDefault.Location = new System.Drawing.Point(577, 12);
            buttonDefault.Name = "buttonDefault";
            buttonDefault.Size = new System.Drawing.Size(61, 47);
            buttonDefault.TabIndex = 9;
            buttonDefault.Text = "Default";
            buttonDefault.UseVisualStyleBackColor = true;
            buttonDefault.Click += new EventHandler(buttonDefault_Click);
            // 
            // textTolerance
            // 
            textTolerance.Location = new System.Drawing.Point(506, 38);
            textTolerance.Name = "textTolerance";
            textTolerance.Size = new System.Drawing.Size(64, 22);
            textTolerance.TabIndex = 8;
            textTolerance.TextChanged += new EventHandler(textTolerance_TextChanged);
            textTolerance.Leave += new EventHandler(textTolerance_Leave);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(375, 41);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(128, 16);
            label6.TabIndex = 7;
            label6.Text = "Tolerance (1-100%):";
            // 
            // textMaxLED
            // 
            textMaxLED.Location = new System.Drawing.Point(506, 13);
            textMaxLED.Name = "textMaxLED";
            textMaxLED.Size = new System.Drawing.Size(64, 22);
            textMaxLED.TabIndex = 6;
            textMaxLED.TextChanged += new EventHandler(textMaxLED_TextChanged);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(375, 16);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(109, 16);
            label5.TabIndex = 5;
            label5.Text = "Max. LED Power:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(textCO2Target);
            groupBox2.Controls.Add(labelCO2);
            groupBox2.Controls.Add(textPHTarget);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(textO2Target);
            groupBox2.Location = new System.Drawing.Point(159, 12);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(210, 49);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "Emission Targets";
            // 
            // textCO2Target
            // 
            textCO2Target.Location = new System.Drawing.Point(239, 20);
            textCO2Target.Name = "textCO2Target";
            textCO2Target.Size = new System.Drawing.Size(64, 22);
            textCO2Target.TabIndex = 7;
            textCO2Target.Visible = false;
            textCO2Target.TextChanged += new EventHandler(textCO2Target_TextChanged);
            // 
            // labelCO2
            // 
            labelCO2.AutoSize = true;
            labelCO2.Location = new System.Drawing.Point(205, 23);
            labelCO2.Name = "labelCO2";
            labelCO2.Size = new System.Drawing.Size(37, 16);
            labelCO2.TabIndex = 6;
            labelCO2.Text = "CO2:";
            labelCO2.Visible = false;
            // 
            // textPHTarget
            // 
            textPHTarget.Location = new System.Drawing.Point(137, 20);
            textPHTarget.Name = "textPHTarget";
            textPHTarget.Size = new System.Drawing.Size(64, 22);
            textPHTarget.TabIndex = 5;
            textPHTarget.TextChanged += new EventHandler(textPHTarget_TextChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(103, 23);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(29, 16);
            label3.TabIndex = 4;
            label3.Text = "pH:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(7, 23);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(28, 16);
            label2.TabIndex = 2;
            label2.Text = "O2:";

            textO2Target.Location = new System.Drawing.Point(35, 20);
            textO2Target.Name = "textO2Target";
            textO2Target.Size = new System.Drawing.Size(64, 22);
            textO2Target.TabIndex = 3;
            textO2Target.TextChanged += new EventHandler(textO2Target_TextChanged);
            // 
            // textDarkOffset
            // 
            textDarkOffset.Location = new System.Drawing.Point(89, 30);
            textDarkOffset.Name = "textDarkOffset";
            textDarkOffset.Size = new System.Drawing.Size(64, 22);
            textDarkOffset.TabIndex = 1;
            textDarkOffset.TextChanged += new EventHandler(textDarkOffset_TextChanged);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(15, 21);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(82, 34);
            label1.TabIndex = 0;
            label1.Text = "Dark Offset Target:";

            // 
            // buttonSaveCalib
            // 
            buttonSaveCalib.Location = new System.Drawing.Point(687, 12);
            buttonSaveCalib.Name = "buttonSaveCalib";
            buttonSaveCalib.Size = new System.Drawing.Size(132, 25);
            buttonSaveCalib.TabIndex = 343;
            buttonSaveCalib.Text = "Save Calibration...";
            buttonSaveCalib.UseVisualStyleBackColor = true;
            buttonSaveCalib.Click += new EventHandler(buttonSaveCalib_Click);
            // 
            // buttonLoadCalib
            // 
            buttonLoadCalib.Location = new System.Drawing.Point(687, 37);
            buttonLoadCalib.Name = "buttonLoadCalib";
            buttonLoadCalib.Size = new System.Drawing.Size(132, 25);
            buttonLoadCalib.TabIndex = 342;
            buttonLoadCalib.Text = "Load Calibration...";
            buttonLoadCalib.UseVisualStyleBackColor = true;
            buttonLoadCalib.Visible = false;
            buttonLoadCalib.Click += new EventHandler(buttonLoadCalib_Click);
            // 
            // buttonPreCalibrate
            // 
            buttonPreCalibrate.Location = new System.Drawing.Point(629, 528);
            buttonPreCalibrate.Name = "buttonPreCalibrate";
            buttonPreCalibrate.Size = new System.Drawing.Size(190, 25);
            buttonPreCalibrate.TabIndex = 11;
            buttonPreCalibrate.Text = "Pre-Calibration Settings";
            buttonPreCalibrate.UseVisualStyleBackColor = true;
            buttonPreCalibrate.Click += new EventHandler(buttonPreCalibrate_Click);
            // 
            // checkDebugFile
            // 
            checkDebugFile.AutoSize = true;
            checkDebugFile.Location = new System.Drawing.Point(725, 505);
            checkDebugFile.Name = "checkDebugFile";
            checkDebugFile.Size = new System.Drawing.Size(93, 20);
            checkDebugFile.TabIndex = 10;
            checkDebugFile.Text = "Debug File";
            checkDebugFile.UseVisualStyleBackColor = true;
            checkDebugFile.CheckedChanged += new EventHandler(checkDebugFile_CheckedChanged);
            // 
            // panelH12
            // 
            panelH12.BorderStyle = BorderStyle.FixedSingle;
            panelH12.Controls.Add(textH12);
            panelH12.Controls.Add(shapeContainerH12);
            panelH12.Location = new System.Drawing.Point(754, 286);
            panelH12.Margin = new Padding(4, 4, 4, 4);
            panelH12.Name = "panelH12";
            panelH12.Size = new System.Drawing.Size(66, 35);
            panelH12.TabIndex = 339;
            // 
            // textH12
            // 
            textH12.BackColor = System.Drawing.SystemColors.Window;
            textH12.Location = new System.Drawing.Point(4, 2);
            textH12.Margin = new Padding(4, 4, 4, 4);
            textH12.Name = "textH12";
            textH12.ReadOnly = true;
            textH12.Size = new System.Drawing.Size(56, 22);
            textH12.TabIndex = 219;
            textH12.TabStop = false;
            textH12.TextChanged += new EventHandler(textH12_TextChanged);
            textH12.Leave += new EventHandler(textH12_Leave);
            // 
            // shapeContainerH12
            // 
            shapeContainerH12.Location = new System.Drawing.Point(0, 0);
            shapeContainerH12.Margin = new Padding(0, 0, 0, 0);
            shapeContainerH12.Name = "shapeContainerH12";
            shapeContainerH12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { LED_1_H12, LED_2_H12 });
            shapeContainerH12.Size = new System.Drawing.Size(64, 33);
            shapeContainerH12.TabIndex = 2;
            shapeContainerH12.TabStop = false;
            // 
            // LED_1_H12
            // 
            LED_1_H12.BackColor = System.Drawing.Color.Red;
            LED_1_H12.FillColor = System.Drawing.Color.Red;
            LED_1_H12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_H12.Location = new System.Drawing.Point(5, 25);
            LED_1_H12.Name = "LED_1_H12";
            LED_1_H12.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H12
            // 
            LED_2_H12.BackColor = System.Drawing.Color.Red;
            LED_2_H12.FillColor = System.Drawing.Color.Red;

            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
            InitializeComponentPart7();
            InitializeComponentPart8();
        }
    }
}
