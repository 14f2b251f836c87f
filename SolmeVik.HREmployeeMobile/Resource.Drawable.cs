#pragma warning disable 1591

namespace SolmeVik.HREmployeeMobile {
    
    
    /// <summary>
    ///  Class containing all the designer generated references to resources in this project.
    /// </summary>
    public partial class Resource {
        
        public partial class Dimension {
            
            /// <summary>
            /// Asks the Xamarin.Android runtime to update resource id values before this class is
            /// first used.
            /// </summary>
            static Dimension() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// The private constructor prevents instances, because the class only holds resource
            /// ids.
            /// </summary>
            private Dimension() {
            }
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f080006
            public const int abc_ab_share_pack_mtrl_alpha = 2131230726;
            
            // aapt resource value: 0x7f080007
            public const int abc_action_bar_item_background_material = 2131230727;
            
            // aapt resource value: 0x7f080008
            public const int abc_btn_borderless_material = 2131230728;
            
            // aapt resource value: 0x7f080009
            public const int abc_btn_check_material = 2131230729;
            
            // aapt resource value: 0x7f08000a
            public const int abc_btn_check_material_anim = 2131230730;
            
            // aapt resource value: 0x7f08000b
            public const int abc_btn_check_to_on_mtrl_000 = 2131230731;
            
            // aapt resource value: 0x7f08000c
            public const int abc_btn_check_to_on_mtrl_015 = 2131230732;
            
            // aapt resource value: 0x7f08000d
            public const int abc_btn_colored_material = 2131230733;
            
            // aapt resource value: 0x7f08000e
            public const int abc_btn_default_mtrl_shape = 2131230734;
            
            // aapt resource value: 0x7f08000f
            public const int abc_btn_radio_material = 2131230735;
            
            // aapt resource value: 0x7f080010
            public const int abc_btn_radio_material_anim = 2131230736;
            
            // aapt resource value: 0x7f080011
            public const int abc_btn_radio_to_on_mtrl_000 = 2131230737;
            
            // aapt resource value: 0x7f080012
            public const int abc_btn_radio_to_on_mtrl_015 = 2131230738;
            
            // aapt resource value: 0x7f080013
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131230739;
            
            // aapt resource value: 0x7f080014
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131230740;
            
            // aapt resource value: 0x7f080015
            public const int abc_cab_background_internal_bg = 2131230741;
            
            // aapt resource value: 0x7f080016
            public const int abc_cab_background_top_material = 2131230742;
            
            // aapt resource value: 0x7f080017
            public const int abc_cab_background_top_mtrl_alpha = 2131230743;
            
            // aapt resource value: 0x7f080018
            public const int abc_control_background_material = 2131230744;
            
            // aapt resource value: 0x7f080019
            public const int abc_dialog_material_background = 2131230745;
            
            // aapt resource value: 0x7f08001a
            public const int abc_edit_text_material = 2131230746;
            
            // aapt resource value: 0x7f08001b
            public const int abc_ic_ab_back_material = 2131230747;
            
            // aapt resource value: 0x7f08001c
            public const int abc_ic_arrow_drop_right_black_24dp = 2131230748;
            
            // aapt resource value: 0x7f08001d
            public const int abc_ic_clear_material = 2131230749;
            
            // aapt resource value: 0x7f08001e
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131230750;
            
            // aapt resource value: 0x7f08001f
            public const int abc_ic_go_search_api_material = 2131230751;
            
            // aapt resource value: 0x7f080020
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230752;
            
            // aapt resource value: 0x7f080021
            public const int abc_ic_menu_cut_mtrl_alpha = 2131230753;
            
            // aapt resource value: 0x7f080022
            public const int abc_ic_menu_overflow_material = 2131230754;
            
            // aapt resource value: 0x7f080023
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230755;
            
            // aapt resource value: 0x7f080024
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131230756;
            
            // aapt resource value: 0x7f080025
            public const int abc_ic_menu_share_mtrl_alpha = 2131230757;
            
            // aapt resource value: 0x7f080026
            public const int abc_ic_search_api_material = 2131230758;
            
            // aapt resource value: 0x7f080027
            public const int abc_ic_voice_search_api_material = 2131230759;
            
            // aapt resource value: 0x7f080028
            public const int abc_item_background_holo_dark = 2131230760;
            
            // aapt resource value: 0x7f080029
            public const int abc_item_background_holo_light = 2131230761;
            
            // aapt resource value: 0x7f08002a
            public const int abc_list_divider_material = 2131230762;
            
            // aapt resource value: 0x7f08002b
            public const int abc_list_divider_mtrl_alpha = 2131230763;
            
            // aapt resource value: 0x7f08002c
            public const int abc_list_focused_holo = 2131230764;
            
            // aapt resource value: 0x7f08002d
            public const int abc_list_longpressed_holo = 2131230765;
            
            // aapt resource value: 0x7f08002e
            public const int abc_list_pressed_holo_dark = 2131230766;
            
            // aapt resource value: 0x7f08002f
            public const int abc_list_pressed_holo_light = 2131230767;
            
            // aapt resource value: 0x7f080030
            public const int abc_list_selector_background_transition_holo_dark = 2131230768;
            
            // aapt resource value: 0x7f080031
            public const int abc_list_selector_background_transition_holo_light = 2131230769;
            
            // aapt resource value: 0x7f080032
            public const int abc_list_selector_disabled_holo_dark = 2131230770;
            
            // aapt resource value: 0x7f080033
            public const int abc_list_selector_disabled_holo_light = 2131230771;
            
            // aapt resource value: 0x7f080034
            public const int abc_list_selector_holo_dark = 2131230772;
            
            // aapt resource value: 0x7f080035
            public const int abc_list_selector_holo_light = 2131230773;
            
            // aapt resource value: 0x7f080036
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131230774;
            
            // aapt resource value: 0x7f080037
            public const int abc_popup_background_mtrl_mult = 2131230775;
            
            // aapt resource value: 0x7f080038
            public const int abc_ratingbar_indicator_material = 2131230776;
            
            // aapt resource value: 0x7f080039
            public const int abc_ratingbar_material = 2131230777;
            
            // aapt resource value: 0x7f08003a
            public const int abc_ratingbar_small_material = 2131230778;
            
            // aapt resource value: 0x7f08003b
            public const int abc_scrubber_control_off_mtrl_alpha = 2131230779;
            
            // aapt resource value: 0x7f08003c
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230780;
            
            // aapt resource value: 0x7f08003d
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230781;
            
            // aapt resource value: 0x7f08003e
            public const int abc_scrubber_primary_mtrl_alpha = 2131230782;
            
            // aapt resource value: 0x7f08003f
            public const int abc_scrubber_track_mtrl_alpha = 2131230783;
            
            // aapt resource value: 0x7f080040
            public const int abc_seekbar_thumb_material = 2131230784;
            
            // aapt resource value: 0x7f080041
            public const int abc_seekbar_tick_mark_material = 2131230785;
            
            // aapt resource value: 0x7f080042
            public const int abc_seekbar_track_material = 2131230786;
            
            // aapt resource value: 0x7f080043
            public const int abc_spinner_mtrl_am_alpha = 2131230787;
            
            // aapt resource value: 0x7f080044
            public const int abc_spinner_textfield_background_material = 2131230788;
            
            // aapt resource value: 0x7f080045
            public const int abc_star_black_48dp = 2131230789;
            
            // aapt resource value: 0x7f080046
            public const int abc_star_half_black_48dp = 2131230790;
            
            // aapt resource value: 0x7f080047
            public const int abc_switch_thumb_material = 2131230791;
            
            // aapt resource value: 0x7f080048
            public const int abc_switch_track_mtrl_alpha = 2131230792;
            
            // aapt resource value: 0x7f080049
            public const int abc_tab_indicator_material = 2131230793;
            
            // aapt resource value: 0x7f08004a
            public const int abc_tab_indicator_mtrl_alpha = 2131230794;
            
            // aapt resource value: 0x7f08004f
            public const int abc_textfield_activated_mtrl_alpha = 2131230799;
            
            // aapt resource value: 0x7f080050
            public const int abc_textfield_default_mtrl_alpha = 2131230800;
            
            // aapt resource value: 0x7f080051
            public const int abc_textfield_search_activated_mtrl_alpha = 2131230801;
            
            // aapt resource value: 0x7f080052
            public const int abc_textfield_search_default_mtrl_alpha = 2131230802;
            
            // aapt resource value: 0x7f080053
            public const int abc_textfield_search_material = 2131230803;
            
            // aapt resource value: 0x7f08004b
            public const int abc_text_cursor_material = 2131230795;
            
            // aapt resource value: 0x7f08004c
            public const int abc_text_select_handle_left_mtrl = 2131230796;
            
            // aapt resource value: 0x7f08004d
            public const int abc_text_select_handle_middle_mtrl = 2131230797;
            
            // aapt resource value: 0x7f08004e
            public const int abc_text_select_handle_right_mtrl = 2131230798;
            
            // aapt resource value: 0x7f080054
            public const int abc_vector_test = 2131230804;
            
            // aapt resource value: 0x7f080055
            public const int AlertViewDialogBottomLine = 2131230805;
            
            // aapt resource value: 0x7f080056
            public const int anniversary_icon = 2131230806;
            
            // aapt resource value: 0x7f080058
            public const int approval_menu = 2131230808;
            
            // aapt resource value: 0x7f080057
            public const int app_logo = 2131230807;
            
            // aapt resource value: 0x7f080059
            public const int arrow_down = 2131230809;
            
            // aapt resource value: 0x7f08005a
            public const int arrow_up = 2131230810;
            
            // aapt resource value: 0x7f08005b
            public const int Ascending = 2131230811;
            
            // aapt resource value: 0x7f08005c
            public const int avd_hide_password = 2131230812;
            
            // aapt resource value: 0x7f08005d
            public const int avd_show_password = 2131230813;
            
            // aapt resource value: 0x7f080072
            public const int background_rectangle_white = 2131230834;
            
            // aapt resource value: 0x7f08005e
            public const int back_close_blue = 2131230814;
            
            // aapt resource value: 0x7f08005f
            public const int back_combobox = 2131230815;
            
            // aapt resource value: 0x7f080060
            public const int back_dialog_blue = 2131230816;
            
            // aapt resource value: 0x7f080065
            public const int back_rounded_grey = 2131230821;
            
            // aapt resource value: 0x7f080066
            public const int back_rounded_white = 2131230822;
            
            // aapt resource value: 0x7f080061
            public const int back_round_blue = 2131230817;
            
            // aapt resource value: 0x7f080062
            public const int back_round_count = 2131230818;
            
            // aapt resource value: 0x7f080063
            public const int back_round_white = 2131230819;
            
            // aapt resource value: 0x7f080064
            public const int back_round_yellow = 2131230820;
            
            // aapt resource value: 0x7f080067
            public const int back_scan = 2131230823;
            
            // aapt resource value: 0x7f080068
            public const int back_scroll = 2131230824;
            
            // aapt resource value: 0x7f080069
            public const int back_searchview = 2131230825;
            
            // aapt resource value: 0x7f08006a
            public const int back_square_small = 2131230826;
            
            // aapt resource value: 0x7f08006b
            public const int back_square_white = 2131230827;
            
            // aapt resource value: 0x7f08006c
            public const int back_stroke_black = 2131230828;
            
            // aapt resource value: 0x7f08006d
            public const int back_toast_error = 2131230829;
            
            // aapt resource value: 0x7f08006e
            public const int back_toast_question = 2131230830;
            
            // aapt resource value: 0x7f08006f
            public const int back_toast_succeed = 2131230831;
            
            // aapt resource value: 0x7f080070
            public const int back_toast_warning = 2131230832;
            
            // aapt resource value: 0x7f080071
            public const int back_underline = 2131230833;
            
            // aapt resource value: 0x7f080073
            public const int bar_round_red = 2131230835;
            
            // aapt resource value: 0x7f080074
            public const int BookmarkBorder = 2131230836;
            
            // aapt resource value: 0x7f08007d
            public const int btnRoundedCorners = 2131230845;
            
            // aapt resource value: 0x7f080075
            public const int btn_checkbox_checked_mtrl = 2131230837;
            
            // aapt resource value: 0x7f080076
            public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131230838;
            
            // aapt resource value: 0x7f080077
            public const int btn_checkbox_unchecked_mtrl = 2131230839;
            
            // aapt resource value: 0x7f080078
            public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131230840;
            
            // aapt resource value: 0x7f080079
            public const int btn_radio_off_mtrl = 2131230841;
            
            // aapt resource value: 0x7f08007a
            public const int btn_radio_off_to_on_mtrl_animation = 2131230842;
            
            // aapt resource value: 0x7f08007b
            public const int btn_radio_on_mtrl = 2131230843;
            
            // aapt resource value: 0x7f08007c
            public const int btn_radio_on_to_off_mtrl_animation = 2131230844;
            
            // aapt resource value: 0x7f08007e
            public const int builtinSearchEntry = 2131230846;
            
            // aapt resource value: 0x7f08007f
            public const int calendar = 2131230847;
            
            // aapt resource value: 0x7f080080
            public const int call = 2131230848;
            
            // aapt resource value: 0x7f080081
            public const int CheckableMaterialColor = 2131230849;
            
            // aapt resource value: 0x7f080082
            public const int click_list_even = 2131230850;
            
            // aapt resource value: 0x7f080083
            public const int click_list_odd = 2131230851;
            
            // aapt resource value: 0x7f080084
            public const int click_list_white = 2131230852;
            
            // aapt resource value: 0x7f080085
            public const int click_list_white_selected = 2131230853;
            
            // aapt resource value: 0x7f080086
            public const int click_round_white = 2131230854;
            
            // aapt resource value: 0x7f080087
            public const int colorButton = 2131230855;
            
            // aapt resource value: 0x7f080088
            public const int common_full_open_on_phone = 2131230856;
            
            // aapt resource value: 0x7f080089
            public const int common_google_signin_btn_icon_dark = 2131230857;
            
            // aapt resource value: 0x7f08008a
            public const int common_google_signin_btn_icon_dark_focused = 2131230858;
            
            // aapt resource value: 0x7f08008b
            public const int common_google_signin_btn_icon_dark_normal = 2131230859;
            
            // aapt resource value: 0x7f08008c
            public const int common_google_signin_btn_icon_dark_normal_background = 2131230860;
            
            // aapt resource value: 0x7f08008d
            public const int common_google_signin_btn_icon_disabled = 2131230861;
            
            // aapt resource value: 0x7f08008e
            public const int common_google_signin_btn_icon_light = 2131230862;
            
            // aapt resource value: 0x7f08008f
            public const int common_google_signin_btn_icon_light_focused = 2131230863;
            
            // aapt resource value: 0x7f080090
            public const int common_google_signin_btn_icon_light_normal = 2131230864;
            
            // aapt resource value: 0x7f080091
            public const int common_google_signin_btn_icon_light_normal_background = 2131230865;
            
            // aapt resource value: 0x7f080092
            public const int common_google_signin_btn_text_dark = 2131230866;
            
            // aapt resource value: 0x7f080093
            public const int common_google_signin_btn_text_dark_focused = 2131230867;
            
            // aapt resource value: 0x7f080094
            public const int common_google_signin_btn_text_dark_normal = 2131230868;
            
            // aapt resource value: 0x7f080095
            public const int common_google_signin_btn_text_dark_normal_background = 2131230869;
            
            // aapt resource value: 0x7f080096
            public const int common_google_signin_btn_text_disabled = 2131230870;
            
            // aapt resource value: 0x7f080097
            public const int common_google_signin_btn_text_light = 2131230871;
            
            // aapt resource value: 0x7f080098
            public const int common_google_signin_btn_text_light_focused = 2131230872;
            
            // aapt resource value: 0x7f080099
            public const int common_google_signin_btn_text_light_normal = 2131230873;
            
            // aapt resource value: 0x7f08009a
            public const int common_google_signin_btn_text_light_normal_background = 2131230874;
            
            // aapt resource value: 0x7f08009b
            public const int control_progress_animation = 2131230875;
            
            // aapt resource value: 0x7f08009c
            public const int curserstyle = 2131230876;
            
            // aapt resource value: 0x7f08009d
            public const int custom_border = 2131230877;
            
            // aapt resource value: 0x7f08009e
            public const int DataFormGroupCollapse = 2131230878;
            
            // aapt resource value: 0x7f08009f
            public const int DataFormGroupExpander = 2131230879;
            
            // aapt resource value: 0x7f0800a0
            public const int decision_contract = 2131230880;
            
            // aapt resource value: 0x7f0800a1
            public const int definition_icon = 2131230881;
            
            // aapt resource value: 0x7f0800a2
            public const int Descending = 2131230882;
            
            // aapt resource value: 0x7f0800a3
            public const int design_fab_background = 2131230883;
            
            // aapt resource value: 0x7f0800a4
            public const int design_ic_visibility = 2131230884;
            
            // aapt resource value: 0x7f0800a5
            public const int design_ic_visibility_off = 2131230885;
            
            // aapt resource value: 0x7f0800a6
            public const int design_password_eye = 2131230886;
            
            // aapt resource value: 0x7f0800a7
            public const int design_snackbar_background = 2131230887;
            
            // aapt resource value: 0x7f0800a8
            public const int dialog_header_border = 2131230888;
            
            // aapt resource value: 0x7f0800a9
            public const int dialog_header_thin = 2131230889;
            
            // aapt resource value: 0x7f0800aa
            public const int disabled_textbox_bg = 2131230890;
            
            // aapt resource value: 0x7f0800ac
            public const int DragDown = 2131230892;
            
            // aapt resource value: 0x7f0800ad
            public const int DragUp = 2131230893;
            
            // aapt resource value: 0x7f0800ab
            public const int Drag_and_Drop_Icon = 2131230891;
            
            // aapt resource value: 0x7f0800ae
            public const int dropdownbuttonimage = 2131230894;
            
            // aapt resource value: 0x7f0800af
            public const int edittextbg = 2131230895;
            
            // aapt resource value: 0x7f0800b0
            public const int edittextPageCount = 2131230896;
            
            // aapt resource value: 0x7f0800b1
            public const int employee = 2131230897;
            
            // aapt resource value: 0x7f0800b2
            public const int employee_asset = 2131230898;
            
            // aapt resource value: 0x7f0800b3
            public const int employee_general = 2131230899;
            
            // aapt resource value: 0x7f0800b4
            public const int employee_job = 2131230900;
            
            // aapt resource value: 0x7f0800b5
            public const int employee_logo = 2131230901;
            
            // aapt resource value: 0x7f0800b6
            public const int employee_seminar = 2131230902;
            
            // aapt resource value: 0x7f0800b7
            public const int error2 = 2131230903;
            
            // aapt resource value: 0x7f0800b8
            public const int FirstPageIcon = 2131230904;
            
            // aapt resource value: 0x7f0800b9
            public const int FormFieldCheckbox = 2131230905;
            
            // aapt resource value: 0x7f0800ba
            public const int FormFieldCheckbox_Checked = 2131230906;
            
            // aapt resource value: 0x7f0800bb
            public const int FormFieldCheckbox_UnChecked = 2131230907;
            
            // aapt resource value: 0x7f0800bc
            public const int formfieldradiobuttonstyle = 2131230908;
            
            // aapt resource value: 0x7f0800bd
            public const int formfieldtextboxcursorcolor = 2131230909;
            
            // aapt resource value: 0x7f0800be
            public const int googleg_disabled_color_18 = 2131230910;
            
            // aapt resource value: 0x7f0800bf
            public const int googleg_standard_color_18 = 2131230911;
            
            // aapt resource value: 0x7f0800c0
            public const int grid_view = 2131230912;
            
            // aapt resource value: 0x7f0800c1
            public const int GroupCollapse = 2131230913;
            
            // aapt resource value: 0x7f0800c2
            public const int GroupExpander = 2131230914;
            
            // aapt resource value: 0x7f0800c3
            public const int GroupIcon_Android = 2131230915;
            
            // aapt resource value: 0x7f0800c4
            public const int hotel = 2131230916;
            
            // aapt resource value: 0x7f080153
            public const int icon_absent_dashboard = 2131231059;
            
            // aapt resource value: 0x7f080154
            public const int icon_dashboard = 2131231060;
            
            // aapt resource value: 0x7f080155
            public const int icon_food = 2131231061;
            
            // aapt resource value: 0x7f080156
            public const int icon_furlough_dashboard = 2131231062;
            
            // aapt resource value: 0x7f080157
            public const int icon_kpi_dashboard = 2131231063;
            
            // aapt resource value: 0x7f080158
            public const int icon_lag_dashboard = 2131231064;
            
            // aapt resource value: 0x7f080159
            public const int icon_policy = 2131231065;
            
            // aapt resource value: 0x7f08015a
            public const int icon_salary_dashboard = 2131231066;
            
            // aapt resource value: 0x7f08015b
            public const int icon_scan = 2131231067;
            
            // aapt resource value: 0x7f08015c
            public const int icon_scan_line = 2131231068;
            
            // aapt resource value: 0x7f08015d
            public const int icon_supply = 2131231069;
            
            // aapt resource value: 0x7f08015e
            public const int icon_vacation_dashboard = 2131231070;
            
            // aapt resource value: 0x7f08015f
            public const int icon_worked_dashboard = 2131231071;
            
            // aapt resource value: 0x7f0800c5
            public const int ic_add = 2131230917;
            
            // aapt resource value: 0x7f0800c6
            public const int ic_addrow = 2131230918;
            
            // aapt resource value: 0x7f0800c7
            public const int ic_alert = 2131230919;
            
            // aapt resource value: 0x7f0800c8
            public const int ic_back = 2131230920;
            
            // aapt resource value: 0x7f0800c9
            public const int ic_back_white = 2131230921;
            
            // aapt resource value: 0x7f0800ca
            public const int ic_barcode = 2131230922;
            
            // aapt resource value: 0x7f0800cb
            public const int ic_basket = 2131230923;
            
            // aapt resource value: 0x7f0800cc
            public const int ic_bill = 2131230924;
            
            // aapt resource value: 0x7f0800cd
            public const int ic_birthday_cake = 2131230925;
            
            // aapt resource value: 0x7f0800ce
            public const int ic_brand_list = 2131230926;
            
            // aapt resource value: 0x7f0800cf
            public const int ic_bulleted_list = 2131230927;
            
            // aapt resource value: 0x7f0800d0
            public const int ic_calendar = 2131230928;
            
            // aapt resource value: 0x7f0800d1
            public const int ic_call = 2131230929;
            
            // aapt resource value: 0x7f0800d2
            public const int ic_camera = 2131230930;
            
            // aapt resource value: 0x7f0800d3
            public const int ic_cancel = 2131230931;
            
            // aapt resource value: 0x7f0800d4
            public const int ic_card = 2131230932;
            
            // aapt resource value: 0x7f0800d5
            public const int ic_card_filled = 2131230933;
            
            // aapt resource value: 0x7f0800d6
            public const int ic_career_development = 2131230934;
            
            // aapt resource value: 0x7f0800d7
            public const int ic_chart = 2131230935;
            
            // aapt resource value: 0x7f0800d8
            public const int ic_chart_filled = 2131230936;
            
            // aapt resource value: 0x7f0800da
            public const int ic_checked = 2131230938;
            
            // aapt resource value: 0x7f0800d9
            public const int ic_check_circle = 2131230937;
            
            // aapt resource value: 0x7f0800db
            public const int ic_cleaning_service = 2131230939;
            
            // aapt resource value: 0x7f0800dc
            public const int ic_clock_black_24dp = 2131230940;
            
            // aapt resource value: 0x7f0800dd
            public const int ic_close = 2131230941;
            
            // aapt resource value: 0x7f0800de
            public const int ic_coin = 2131230942;
            
            // aapt resource value: 0x7f0800df
            public const int ic_combo_dropdown = 2131230943;
            
            // aapt resource value: 0x7f0800e0
            public const int ic_comment = 2131230944;
            
            // aapt resource value: 0x7f0800e1
            public const int ic_confirmation_number = 2131230945;
            
            // aapt resource value: 0x7f0800e2
            public const int ic_contact = 2131230946;
            
            // aapt resource value: 0x7f0800e3
            public const int ic_copy = 2131230947;
            
            // aapt resource value: 0x7f0800e4
            public const int ic_dashboard = 2131230948;
            
            // aapt resource value: 0x7f0800e5
            public const int ic_data_grid = 2131230949;
            
            // aapt resource value: 0x7f0800e6
            public const int ic_data_list = 2131230950;
            
            // aapt resource value: 0x7f0800e7
            public const int ic_delete = 2131230951;
            
            // aapt resource value: 0x7f0800e8
            public const int ic_deleterow = 2131230952;
            
            // aapt resource value: 0x7f0800e9
            public const int ic_dinein = 2131230953;
            
            // aapt resource value: 0x7f0800ea
            public const int ic_director_task = 2131230954;
            
            // aapt resource value: 0x7f0800eb
            public const int ic_discount = 2131230955;
            
            // aapt resource value: 0x7f0800ec
            public const int ic_document = 2131230956;
            
            // aapt resource value: 0x7f0800ed
            public const int ic_document_list = 2131230957;
            
            // aapt resource value: 0x7f0800ee
            public const int ic_down = 2131230958;
            
            // aapt resource value: 0x7f0800ef
            public const int ic_ebarimt = 2131230959;
            
            // aapt resource value: 0x7f0800f0
            public const int ic_employee_task = 2131230960;
            
            // aapt resource value: 0x7f0800f1
            public const int ic_evaluate = 2131230961;
            
            // aapt resource value: 0x7f0800f2
            public const int ic_excel = 2131230962;
            
            // aapt resource value: 0x7f0800f3
            public const int ic_filter = 2131230963;
            
            // aapt resource value: 0x7f0800f4
            public const int ic_fingerprint = 2131230964;
            
            // aapt resource value: 0x7f0800f5
            public const int ic_food_list = 2131230965;
            
            // aapt resource value: 0x7f0800f6
            public const int ic_gallery = 2131230966;
            
            // aapt resource value: 0x7f0800f7
            public const int ic_gauge = 2131230967;
            
            // aapt resource value: 0x7f0800f8
            public const int ic_gender = 2131230968;
            
            // aapt resource value: 0x7f0800fa
            public const int ic_giftbox = 2131230970;
            
            // aapt resource value: 0x7f0800f9
            public const int ic_gift_card = 2131230969;
            
            // aapt resource value: 0x7f0800fb
            public const int ic_hall = 2131230971;
            
            // aapt resource value: 0x7f0800fc
            public const int ic_help = 2131230972;
            
            // aapt resource value: 0x7f0800fd
            public const int ic_home = 2131230973;
            
            // aapt resource value: 0x7f0800fe
            public const int ic_home_filled = 2131230974;
            
            // aapt resource value: 0x7f0800ff
            public const int ic_hotel_laundry = 2131230975;
            
            // aapt resource value: 0x7f080100
            public const int ic_hotel_room = 2131230976;
            
            // aapt resource value: 0x7f080101
            public const int ic_info = 2131230977;
            
            // aapt resource value: 0x7f080103
            public const int ic_information = 2131230979;
            
            // aapt resource value: 0x7f080102
            public const int ic_info_list = 2131230978;
            
            // aapt resource value: 0x7f080104
            public const int ic_item = 2131230980;
            
            // aapt resource value: 0x7f080105
            public const int ic_item_filled = 2131230981;
            
            // aapt resource value: 0x7f080106
            public const int ic_key = 2131230982;
            
            // aapt resource value: 0x7f080107
            public const int ic_keyboard = 2131230983;
            
            // aapt resource value: 0x7f080108
            public const int ic_keyboard_black_24dp = 2131230984;
            
            // aapt resource value: 0x7f080109
            public const int ic_keyboard_right = 2131230985;
            
            // aapt resource value: 0x7f08010a
            public const int ic_kpi = 2131230986;
            
            // aapt resource value: 0x7f08010b
            public const int ic_launcher = 2131230987;
            
            // aapt resource value: 0x7f08010c
            public const int ic_list = 2131230988;
            
            // aapt resource value: 0x7f08010d
            public const int ic_list_filled = 2131230989;
            
            // aapt resource value: 0x7f08010e
            public const int ic_location = 2131230990;
            
            // aapt resource value: 0x7f08010f
            public const int ic_lookup = 2131230991;
            
            // aapt resource value: 0x7f080110
            public const int ic_m3_chip_check = 2131230992;
            
            // aapt resource value: 0x7f080111
            public const int ic_m3_chip_checked_circle = 2131230993;
            
            // aapt resource value: 0x7f080112
            public const int ic_m3_chip_close = 2131230994;
            
            // aapt resource value: 0x7f080113
            public const int ic_mail = 2131230995;
            
            // aapt resource value: 0x7f080114
            public const int ic_mail_filled = 2131230996;
            
            // aapt resource value: 0x7f080115
            public const int ic_meeting = 2131230997;
            
            // aapt resource value: 0x7f080116
            public const int ic_menu_chart = 2131230998;
            
            // aapt resource value: 0x7f080117
            public const int ic_menu_customer = 2131230999;
            
            // aapt resource value: 0x7f080118
            public const int ic_menu_document = 2131231000;
            
            // aapt resource value: 0x7f080119
            public const int ic_menu_item = 2131231001;
            
            // aapt resource value: 0x7f08011a
            public const int ic_menu_license = 2131231002;
            
            // aapt resource value: 0x7f08011b
            public const int ic_menu_list = 2131231003;
            
            // aapt resource value: 0x7f08011c
            public const int ic_menu_price = 2131231004;
            
            // aapt resource value: 0x7f08011d
            public const int ic_menu_report = 2131231005;
            
            // aapt resource value: 0x7f08011e
            public const int ic_menu_warehouse = 2131231006;
            
            // aapt resource value: 0x7f08011f
            public const int ic_messenger = 2131231007;
            
            // aapt resource value: 0x7f080120
            public const int ic_minibar = 2131231008;
            
            // aapt resource value: 0x7f080122
            public const int ic_minusrow = 2131231010;
            
            // aapt resource value: 0x7f080121
            public const int ic_minus_white = 2131231009;
            
            // aapt resource value: 0x7f080123
            public const int ic_mtrl_checked_circle = 2131231011;
            
            // aapt resource value: 0x7f080124
            public const int ic_mtrl_chip_checked_black = 2131231012;
            
            // aapt resource value: 0x7f080125
            public const int ic_mtrl_chip_checked_circle = 2131231013;
            
            // aapt resource value: 0x7f080126
            public const int ic_mtrl_chip_close_circle = 2131231014;
            
            // aapt resource value: 0x7f080128
            public const int ic_noimage = 2131231016;
            
            // aapt resource value: 0x7f080127
            public const int ic_no_data = 2131231015;
            
            // aapt resource value: 0x7f080129
            public const int ic_numbering = 2131231017;
            
            // aapt resource value: 0x7f08012a
            public const int ic_offer = 2131231018;
            
            // aapt resource value: 0x7f08012b
            public const int ic_offer_filled = 2131231019;
            
            // aapt resource value: 0x7f08012c
            public const int ic_open_in_new = 2131231020;
            
            // aapt resource value: 0x7f08012d
            public const int ic_page_rotate = 2131231021;
            
            // aapt resource value: 0x7f08012e
            public const int ic_pdf = 2131231022;
            
            // aapt resource value: 0x7f08012f
            public const int ic_percent = 2131231023;
            
            // aapt resource value: 0x7f080130
            public const int ic_pin = 2131231024;
            
            // aapt resource value: 0x7f080131
            public const int ic_pinned = 2131231025;
            
            // aapt resource value: 0x7f080132
            public const int ic_plus_white = 2131231026;
            
            // aapt resource value: 0x7f080133
            public const int ic_punishment = 2131231027;
            
            // aapt resource value: 0x7f080134
            public const int ic_refresh = 2131231028;
            
            // aapt resource value: 0x7f080135
            public const int ic_report = 2131231029;
            
            // aapt resource value: 0x7f080136
            public const int ic_report_filled = 2131231030;
            
            // aapt resource value: 0x7f080137
            public const int ic_resetpassword = 2131231031;
            
            // aapt resource value: 0x7f080138
            public const int ic_reward = 2131231032;
            
            // aapt resource value: 0x7f080139
            public const int ic_rewarded_employee = 2131231033;
            
            // aapt resource value: 0x7f08013a
            public const int ic_right = 2131231034;
            
            // aapt resource value: 0x7f08013b
            public const int ic_room_service = 2131231035;
            
            // aapt resource value: 0x7f08013c
            public const int ic_scan = 2131231036;
            
            // aapt resource value: 0x7f08013d
            public const int ic_scan_line = 2131231037;
            
            // aapt resource value: 0x7f08013e
            public const int ic_search = 2131231038;
            
            // aapt resource value: 0x7f08013f
            public const int ic_self_evaluation = 2131231039;
            
            // aapt resource value: 0x7f080140
            public const int ic_settings = 2131231040;
            
            // aapt resource value: 0x7f080141
            public const int ic_smart_coin = 2131231041;
            
            // aapt resource value: 0x7f080142
            public const int ic_statistic_evaluation = 2131231042;
            
            // aapt resource value: 0x7f080143
            public const int ic_stop = 2131231043;
            
            // aapt resource value: 0x7f080144
            public const int ic_supply = 2131231044;
            
            // aapt resource value: 0x7f080145
            public const int ic_supply_dashboard = 2131231045;
            
            // aapt resource value: 0x7f080146
            public const int ic_table = 2131231046;
            
            // aapt resource value: 0x7f080147
            public const int ic_team_task = 2131231047;
            
            // aapt resource value: 0x7f080148
            public const int ic_time_gps = 2131231048;
            
            // aapt resource value: 0x7f080149
            public const int ic_time_kpi = 2131231049;
            
            // aapt resource value: 0x7f08014a
            public const int ic_time_qr = 2131231050;
            
            // aapt resource value: 0x7f08014b
            public const int ic_time_wifi = 2131231051;
            
            // aapt resource value: 0x7f08014c
            public const int ic_up = 2131231052;
            
            // aapt resource value: 0x7f08014d
            public const int ic_user = 2131231053;
            
            // aapt resource value: 0x7f08014e
            public const int ic_user_filler = 2131231054;
            
            // aapt resource value: 0x7f08014f
            public const int ic_video_content = 2131231055;
            
            // aapt resource value: 0x7f080150
            public const int ic_wishlist = 2131231056;
            
            // aapt resource value: 0x7f080151
            public const int ic_workplan = 2131231057;
            
            // aapt resource value: 0x7f080152
            public const int ic_workplan_list = 2131231058;
            
            // aapt resource value: 0x7f080160
            public const int LastPageIcon = 2131231072;
            
            // aapt resource value: 0x7f080161
            public const int Launch = 2131231073;
            
            // aapt resource value: 0x7f080162
            public const int leave_request = 2131231074;
            
            // aapt resource value: 0x7f080163
            public const int list_view = 2131231075;
            
            // aapt resource value: 0x7f080164
            public const int login_header = 2131231076;
            
            // aapt resource value: 0x7f080165
            public const int m3_appbar_background = 2131231077;
            
            // aapt resource value: 0x7f080166
            public const int m3_popupmenu_background_overlay = 2131231078;
            
            // aapt resource value: 0x7f080167
            public const int m3_radiobutton_ripple = 2131231079;
            
            // aapt resource value: 0x7f080168
            public const int m3_selection_control_ripple = 2131231080;
            
            // aapt resource value: 0x7f080169
            public const int m3_tabs_background = 2131231081;
            
            // aapt resource value: 0x7f08016a
            public const int m3_tabs_line_indicator = 2131231082;
            
            // aapt resource value: 0x7f08016b
            public const int m3_tabs_rounded_line_indicator = 2131231083;
            
            // aapt resource value: 0x7f08016c
            public const int m3_tabs_transparent_background = 2131231084;
            
            // aapt resource value: 0x7f08016d
            public const int mail = 2131231085;
            
            // aapt resource value: 0x7f08016e
            public const int material_cursor_drawable = 2131231086;
            
            // aapt resource value: 0x7f08016f
            public const int material_ic_calendar_black_24dp = 2131231087;
            
            // aapt resource value: 0x7f080170
            public const int material_ic_clear_black_24dp = 2131231088;
            
            // aapt resource value: 0x7f080171
            public const int material_ic_edit_black_24dp = 2131231089;
            
            // aapt resource value: 0x7f080172
            public const int material_ic_keyboard_arrow_left_black_24dp = 2131231090;
            
            // aapt resource value: 0x7f080173
            public const int material_ic_keyboard_arrow_next_black_24dp = 2131231091;
            
            // aapt resource value: 0x7f080174
            public const int material_ic_keyboard_arrow_previous_black_24dp = 2131231092;
            
            // aapt resource value: 0x7f080175
            public const int material_ic_keyboard_arrow_right_black_24dp = 2131231093;
            
            // aapt resource value: 0x7f080176
            public const int material_ic_menu_arrow_down_black_24dp = 2131231094;
            
            // aapt resource value: 0x7f080177
            public const int material_ic_menu_arrow_up_black_24dp = 2131231095;
            
            // aapt resource value: 0x7f080178
            public const int me = 2131231096;
            
            // aapt resource value: 0x7f080179
            public const int menu_background = 2131231097;
            
            // aapt resource value: 0x7f08017a
            public const int mtrl_dialog_background = 2131231098;
            
            // aapt resource value: 0x7f08017b
            public const int mtrl_dropdown_arrow = 2131231099;
            
            // aapt resource value: 0x7f08017c
            public const int mtrl_ic_arrow_drop_down = 2131231100;
            
            // aapt resource value: 0x7f08017d
            public const int mtrl_ic_arrow_drop_up = 2131231101;
            
            // aapt resource value: 0x7f08017e
            public const int mtrl_ic_cancel = 2131231102;
            
            // aapt resource value: 0x7f08017f
            public const int mtrl_ic_error = 2131231103;
            
            // aapt resource value: 0x7f080180
            public const int mtrl_navigation_bar_item_background = 2131231104;
            
            // aapt resource value: 0x7f080181
            public const int mtrl_popupmenu_background = 2131231105;
            
            // aapt resource value: 0x7f080182
            public const int mtrl_popupmenu_background_overlay = 2131231106;
            
            // aapt resource value: 0x7f080183
            public const int mtrl_tabs_default_indicator = 2131231107;
            
            // aapt resource value: 0x7f080184
            public const int navigation_empty_icon = 2131231108;
            
            // aapt resource value: 0x7f080185
            public const int news = 2131231109;
            
            // aapt resource value: 0x7f080186
            public const int NextPageIcon = 2131231110;
            
            // aapt resource value: 0x7f080187
            public const int NodeCollapse = 2131231111;
            
            // aapt resource value: 0x7f080188
            public const int NodeExpand = 2131231112;
            
            // aapt resource value: 0x7f080189
            public const int notification_action_background = 2131231113;
            
            // aapt resource value: 0x7f08018a
            public const int notification_bg = 2131231114;
            
            // aapt resource value: 0x7f08018b
            public const int notification_bg_low = 2131231115;
            
            // aapt resource value: 0x7f08018c
            public const int notification_bg_low_normal = 2131231116;
            
            // aapt resource value: 0x7f08018d
            public const int notification_bg_low_pressed = 2131231117;
            
            // aapt resource value: 0x7f08018e
            public const int notification_bg_normal = 2131231118;
            
            // aapt resource value: 0x7f08018f
            public const int notification_bg_normal_pressed = 2131231119;
            
            // aapt resource value: 0x7f080190
            public const int notification_icon_background = 2131231120;
            
            // aapt resource value: 0x7f080191
            public const int notification_template_icon_bg = 2131231121;
            
            // aapt resource value: 0x7f080192
            public const int notification_template_icon_low_bg = 2131231122;
            
            // aapt resource value: 0x7f080193
            public const int notification_tile_bg = 2131231123;
            
            // aapt resource value: 0x7f080194
            public const int notify_panel_notification_icon_bg = 2131231124;
            
            // aapt resource value: 0x7f080195
            public const int null_background = 2131231125;
            
            // aapt resource value: 0x7f080196
            public const int opacityButton = 2131231126;
            
            // aapt resource value: 0x7f080197
            public const int organization = 2131231127;
            
            // aapt resource value: 0x7f080198
            public const int organization_company = 2131231128;
            
            // aapt resource value: 0x7f080199
            public const int organization_department = 2131231129;
            
            // aapt resource value: 0x7f08019a
            public const int organization_team = 2131231130;
            
            // aapt resource value: 0x7f08019b
            public const int other_leave_request = 2131231131;
            
            // aapt resource value: 0x7f08019c
            public const int ovalbtn = 2131231132;
            
            // aapt resource value: 0x7f08019d
            public const int PasswordAlertDialogCursorStyle = 2131231133;
            
            // aapt resource value: 0x7f08019e
            public const int pay_rec = 2131231134;
            
            // aapt resource value: 0x7f08019f
            public const int position = 2131231135;
            
            // aapt resource value: 0x7f0801a0
            public const int pressed_back = 2131231136;
            
            // aapt resource value: 0x7f0801a1
            public const int PrevPageIcon = 2131231137;
            
            // aapt resource value: 0x7f0801a2
            public const int profile = 2131231138;
            
            // aapt resource value: 0x7f0801a3
            public const int progress_1 = 2131231139;
            
            // aapt resource value: 0x7f0801a4
            public const int progress_2 = 2131231140;
            
            // aapt resource value: 0x7f0801a5
            public const int progress_3 = 2131231141;
            
            // aapt resource value: 0x7f0801a6
            public const int progress_4 = 2131231142;
            
            // aapt resource value: 0x7f0801a7
            public const int qr_icon = 2131231143;
            
            // aapt resource value: 0x7f0801a8
            public const int Rect = 2131231144;
            
            // aapt resource value: 0x7f0801aa
            public const int Rectanglehigh = 2131231146;
            
            // aapt resource value: 0x7f0801ab
            public const int rectangleouter = 2131231147;
            
            // aapt resource value: 0x7f0801a9
            public const int rectangle_textbox_bg = 2131231145;
            
            // aapt resource value: 0x7f0801ac
            public const int request_menu = 2131231148;
            
            // aapt resource value: 0x7f0801ad
            public const int ResizingIcon = 2131231149;
            
            // aapt resource value: 0x7f0801ae
            public const int ripple_effect = 2131231150;
            
            // aapt resource value: 0x7f0801b0
            public const int rounded_corner = 2131231152;
            
            // aapt resource value: 0x7f0801b1
            public const int rounded_corner_gray = 2131231153;
            
            // aapt resource value: 0x7f0801b2
            public const int rounded_corner_green = 2131231154;
            
            // aapt resource value: 0x7f0801b3
            public const int rounded_corner_orange = 2131231155;
            
            // aapt resource value: 0x7f0801b4
            public const int rounded_corner_red = 2131231156;
            
            // aapt resource value: 0x7f0801b5
            public const int rounded_corner_selected = 2131231157;
            
            // aapt resource value: 0x7f0801b6
            public const int rounded_selectable_drawable = 2131231158;
            
            // aapt resource value: 0x7f0801b7
            public const int rounded_selectable_gray = 2131231159;
            
            // aapt resource value: 0x7f0801af
            public const int round_corner = 2131231151;
            
            // aapt resource value: 0x7f0801b8
            public const int salary_card = 2131231160;
            
            // aapt resource value: 0x7f0801b9
            public const int selectable = 2131231161;
            
            // aapt resource value: 0x7f0801ba
            public const int sfcheckbox_animation = 2131231162;
            
            // aapt resource value: 0x7f0801bb
            public const int sfcheckbox_checked = 2131231163;
            
            // aapt resource value: 0x7f0801bc
            public const int sfcheckbox_checked_indeterminate = 2131231164;
            
            // aapt resource value: 0x7f0801bd
            public const int sfcheckbox_checked_unchecked = 2131231165;
            
            // aapt resource value: 0x7f0801be
            public const int sfcheckbox_indeterminate = 2131231166;
            
            // aapt resource value: 0x7f0801bf
            public const int sfcheckbox_indeterminate_checked = 2131231167;
            
            // aapt resource value: 0x7f0801c0
            public const int sfcheckbox_indeterminate_unchecked = 2131231168;
            
            // aapt resource value: 0x7f0801c1
            public const int sfcheckbox_unchecked = 2131231169;
            
            // aapt resource value: 0x7f0801c2
            public const int sfcheckbox_unchecked_checked = 2131231170;
            
            // aapt resource value: 0x7f0801c3
            public const int sfcheckbox_unchecked_indeterminate = 2131231171;
            
            // aapt resource value: 0x7f0801c4
            public const int sfprogressbar_determinate_linear = 2131231172;
            
            // aapt resource value: 0x7f0801c5
            public const int sfprogressbar_indeterminate_circular = 2131231173;
            
            // aapt resource value: 0x7f0801c6
            public const int sfprogressbar_indeterminate_linear = 2131231174;
            
            // aapt resource value: 0x7f0801c7
            public const int side_nav_bar = 2131231175;
            
            // aapt resource value: 0x7f0801c8
            public const int SignaturePadBottomCorner = 2131231176;
            
            // aapt resource value: 0x7f0801c9
            public const int SignaturepadRoundedCorners = 2131231177;
            
            // aapt resource value: 0x7f0801ca
            public const int SignaturePadTopCorner = 2131231178;
            
            // aapt resource value: 0x7f0801cb
            public const int Sort = 2131231179;
            
            // aapt resource value: 0x7f0801cc
            public const int SortDescending = 2131231180;
            
            // aapt resource value: 0x7f0801cd
            public const int splash_logo = 2131231181;
            
            // aapt resource value: 0x7f0801ce
            public const int splash_screen = 2131231182;
            
            // aapt resource value: 0x7f0801d0
            public const int status_all = 2131231184;
            
            // aapt resource value: 0x7f0801d1
            public const int status_approved = 2131231185;
            
            // aapt resource value: 0x7f0801d2
            public const int status_cancelled = 2131231186;
            
            // aapt resource value: 0x7f0801d3
            public const int status_pending = 2131231187;
            
            // aapt resource value: 0x7f0801d4
            public const int status_preparing = 2131231188;
            
            // aapt resource value: 0x7f0801cf
            public const int stat_pen = 2131231183;
            
            // aapt resource value: 0x7f0801d5
            public const int test_custom_background = 2131231189;
            
            // aapt resource value: 0x7f0801d6
            public const int test_level_drawable = 2131231190;
            
            // aapt resource value: 0x7f0801d7
            public const int thicknessouter = 2131231191;
            
            // aapt resource value: 0x7f0801d8
            public const int time_attendance = 2131231192;
            
            // aapt resource value: 0x7f0801d9
            public const int time_balance = 2131231193;
            
            // aapt resource value: 0x7f0801da
            public const int time_logo = 2131231194;
            
            // aapt resource value: 0x7f0801db
            public const int toast_alert = 2131231195;
            
            // aapt resource value: 0x7f0801dc
            public const int toast_question = 2131231196;
            
            // aapt resource value: 0x7f0801dd
            public const int toast_succeed = 2131231197;
            
            // aapt resource value: 0x7f0801de
            public const int toast_warning = 2131231198;
            
            // aapt resource value: 0x7f0801df
            public const int tooltip_frame_dark = 2131231199;
            
            // aapt resource value: 0x7f0801e0
            public const int tooltip_frame_light = 2131231200;
            
            // aapt resource value: 0x7f0801e1
            public const int ui_gridview_pressed_back = 2131231201;
            
            // aapt resource value: 0x7f0801e2
            public const int ui_gridview_selectable = 2131231202;
            
            // aapt resource value: 0x7f0801e3
            public const int ui_logo = 2131231203;
            
            // aapt resource value: 0x7f0801e4
            public const int ui_nav_item_colors = 2131231204;
            
            // aapt resource value: 0x7f0801e5
            public const int ui_round_image = 2131231205;
            
            // aapt resource value: 0x7f0801e6
            public const int ui_teamviewer = 2131231206;
            
            // aapt resource value: 0x7f0801e7
            public const int ui_view_module = 2131231207;
            
            // aapt resource value: 0x7f0801e8
            public const int vacation = 2131231208;
            
            // aapt resource value: 0x7f0801e9
            public const int warning_dialog_border = 2131231209;
            
            // aapt resource value: 0x7f0801ea
            public const int welcome_page = 2131231210;
            
            /// <summary>
            /// Asks the Xamarin.Android runtime to update resource id values before the drawable
            /// ids are first used.
            /// </summary>
            static Drawable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// The private constructor prevents instances, because the class only holds resource
            /// ids.
            /// </summary>
            private Drawable() {
            }
        }
        
        /// <summary>
        /// Font resource ids, referenced by the constants below.
        /// </summary>
        public class Font {
            
            // aapt resource value: 0x7f090000
            public const int latoregular = 2131296256;
            
            // aapt resource value: 0x7f090001
            public const int ptsansregular = 2131296257;
            
            /// <summary>
            /// Asks the Xamarin.Android runtime to update resource id values before the font ids
            /// are first used.
            /// </summary>
            static Font() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// The private constructor prevents instances, because the class only holds resource
            /// ids.
            /// </summary>
            private Font() {
            }
        }
    }
}
#pragma warning restore 1591
